using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Utility;
using Xunit;
using static Tests.UI.Fixture;

namespace Tests.UI
{
    public class UtilityTests
    {
        [Fact]
        public void UpdateDataTable_AFailedSaveRollsBackEveryTable_AndKeepsTheChanges()
        {
            Connect();
            // a shop and a user without password (NOT NULL): the user fails, so the shop saved in the same call is rolled back
            string tel = NewTel();
            DataTable dtShop = dm.GetShopByTel(tel);
            DataRow shop = dtShop.NewRow();
            shop["SHOPID"] = Guid.NewGuid();
            shop["TEL"] = tel;
            dtShop.Rows.Add(shop);
            DataTable dtUser = dm.GetUserByShopIDAndTel(shop["SHOPID"].ToString(), tel);
            DataRow badUser = dtUser.NewRow();
            badUser["USERID"] = Guid.NewGuid();
            badUser["SHOPID"] = shop["SHOPID"];
            badUser["TEL"] = tel;
            dtUser.Rows.Add(badUser);
            Assert.Throws<SqlException>(() => DataHelper.UpdateDataTable(dtShop, dtUser));
            Assert.Empty(dm.GetShopByTel(tel).Rows);
            Assert.Equal(DataRowState.Added, badUser.RowState);

            // rejecting drops them (null entries are skipped, as ST_Sell passes them)
            DataHelper.RejectDataChanges(new DataSet(), dtShop, null, dtUser);
            Assert.Empty(dtShop.Rows);
            Assert.Empty(dtUser.Rows);
        }
    }
}
