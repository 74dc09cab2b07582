using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DBUtility;
using Xunit;

// DBUtility's own calls against the database (SQL Server stand-in: bash stubs/SqlServer/start.sh).
// DataManager.userModel is static: test classes that set it share the collection "DataManager".
[Collection("DataManager")]
public class DBUtilityTests
{
    static readonly DataManager dm = DataManager.shardedInstance;

    public DBUtilityTests()
    {
        SqlServerHelper.defaultConnectionString = SqlServerHelper.GetConnectionString("defaultConnectionString");
    }

    static string NewTel() => "13" + (Math.Abs((long)Guid.NewGuid().GetHashCode()) % 1000000000).ToString("D9");

    // registration as LoginForm does it, then the login lookups; leaves the shop's user logged in
    static void RegisterAndLogin(string tel, string password)
    {
        var dtShop = dm.GetShopByTel(tel);
        DataRow smRow = dtShop.NewRow();
        smRow["SHOPID"] = Guid.NewGuid();
        smRow["TEL"] = tel;
        dtShop.Rows.Add(smRow);
        var dtUser = dm.GetUserByShopIDAndTel(smRow["SHOPID"].ToString(), tel);
        DataRow suRow = dtUser.NewRow();
        suRow["SHOPID"] = smRow["SHOPID"];
        suRow["USERID"] = Guid.NewGuid();
        suRow["USERNAME"] = "管理员";
        suRow["TEL"] = tel;
        suRow["PASSWORD"] = password;
        suRow["ISADMIN"] = 1;
        dtUser.Rows.Add(suRow);
        var ds = new DataSet();
        ds.Tables.Add(dtShop.GetChanges());
        ds.Tables.Add(dtUser.GetChanges());
        SqlServerHelper.UpdateDataSet(ds);

        dtShop = dm.GetShopByTel(tel);
        var dt = dm.GetUserByShopIDAndTel(dtShop.Rows[0]["ShopID".ToUpper()].ToString(), tel);
        Assert.Equal(password, dt.Rows[0]["PassWord".ToUpper()].ToString());
        DataManager.shopModel = ShopModel.ConvertDataRowToModel(dtShop.Rows[0]);
        DataManager.userModel = UserModel.ConvertDataRowToModel(dt.Rows[0]);
    }

    static DataRow AddLine(DataTable dt, string article, int quantity, DateTime time, string filler = "管理员")
    {
        DataRow row = dt.NewRow();
        row["MASTERID"] = Guid.NewGuid();
        row["SHOPID"] = DataManager.userModel.ShopID;
        row["PRODUCTBRAND"] = "耐克";
        row["PRODUCTNAME"] = "跑步鞋";
        row["PRODUCTARTICLENUM"] = article;
        row["PRODUCTCOLOR"] = "黑";
        row["PRODUCTSIZE"] = "42";
        row["BATCH"] = "B1";
        row["QUANTITY"] = quantity;
        if (dt.Columns.Contains("FILLTIME")) { row["FILLER"] = filler; row["FILLTIME"] = time; }
        dt.Rows.Add(row);
        return row;
    }

    [Fact]
    public void RegisteredShopUserLogsIn()
    {
        string tel = NewTel();
        RegisterAndLogin(tel, "secret1");
        Assert.Equal(tel, DataManager.shopModel.Tel);
        Assert.Equal(0, DataManager.shopModel.ShortMessage);
        Assert.Equal(1, DataManager.userModel.IsAdmin);
        Assert.Equal(DataManager.shopModel.ShopID, DataManager.userModel.ShopID);
        dm.UpdateUserPassWord(DataManager.userModel.UserID, "secret2");
        Assert.Equal("secret2", dm.GetUserByTel(tel).Rows[0]["PASSWORD"]);
    }

    [Fact]
    public void PurchaseSavedInOneTransactionIsReadBackWithStockAndPrice()
    {
        RegisterAndLogin(NewTel(), "secret1");
        DateTime now = SystemDataManager.shardedInstance.GetSystemDateTime();
        var ds = new DataSet();
        var dtPurchase = dm.GetPurchaseByID(Guid.NewGuid().ToString());
        DataRow p = AddLine(dtPurchase, "AB-1", 5, now);
        p["PURCHASEPRICE"] = 100.5m;
        var dtStock = dm.GetStock(p);
        AddLine(dtStock, "AB-1", 5, now);
        var dtPrice = dm.GetPrice(p);
        DataRow price = dtPrice.NewRow();
        price.ItemArray = new object[] { Guid.NewGuid(), DataManager.userModel.ShopID, "耐克", "跑步鞋", "AB-1", "黑", 199m, 0.9m, "管理员", now };
        dtPrice.Rows.Add(price);
        ds.Tables.AddRange(new[] { dtPurchase, dtStock, dtPrice });
        SqlServerHelper.UpdateDataSet(ds);

        string day = now.ToString("yyyy-MM-dd");
        var back = dm.GetPurchase(day, day, "耐克", "", "ab", "", "", "").Rows.Cast<DataRow>().Single();
        Assert.Equal(p["MASTERID"], back["MASTERID"]);
        Assert.Equal(5, back["QUANTITY"]);
        Assert.Equal(100.5m, back["PURCHASEPRICE"]);
        Assert.Equal(now.ToString("yyyy-MM-dd HH:mm:ss.fff"), ((DateTime)back["FILLTIME"]).ToString("yyyy-MM-dd HH:mm:ss.fff"));

        var stock = dm.GetStock("耐克", "跑步鞋", "ab", "黑", "42", "b", true).Rows.Cast<DataRow>().Single();
        Assert.Equal("耐克_跑步鞋_AB-1_黑_42_B1", stock["PRODUCT"]);
        Assert.Equal(5, stock["QUANTITY"]);
        Assert.Equal(100.5m, stock["PURCHASEPRICE"]);
        Assert.Equal(199m, stock["SELLPRICE"]);
        Assert.Equal(0.9m, stock["DISCOUNT"]);
    }

    [Fact]
    public void SellReportSumsPerFillerAndPeriod()
    {
        RegisterAndLogin(NewTel(), "secret1");
        DateTime now = SystemDataManager.shardedInstance.GetSystemDateTime();
        var dtSell = dm.GetSellByID(Guid.NewGuid().ToString());
        foreach (var (qty, filler) in new[] { (3, "甲"), (4, "甲"), (-1, "乙") })
        {
            DataRow row = AddLine(dtSell, "S-1", qty, now, filler);
            row["PURCHASEPRICE"] = 50m;
            row["SELLPRICE"] = 100m;
            row["DISCOUNT"] = 0.8m;
        }
        SqlServerHelper.UpdateDataTable(dtSell);

        string day = now.ToString("yyyy-MM-dd");
        var report = dm.GetSellReport(day, day, 10).AsEnumerable().ToList();
        Assert.Equal(new[] { "乙", "甲" }.OrderBy(s => s).ToArray(), report.Select(r => r.Field<string>("FILLER")).OrderBy(s => s).ToArray());
        var a = report.Single(r => r.Field<string>("FILLER") == "甲");
        Assert.Equal(day, a.Field<string>("FILLTIME"));
        Assert.Equal(7, a.Field<int>("QUANTITY"));
        Assert.Equal(560m, a.Field<decimal>("SELLS"));
        Assert.Equal(210m, a.Field<decimal>("PROFIT"));
        var b = report.Single(r => r.Field<string>("FILLER") == "乙");
        Assert.Equal(-1, b.Field<int>("QUANTITY"));
        Assert.Equal(-80m, b.Field<decimal>("SELLS"));

        var month = dm.GetSellReport(day, day, 7);
        Assert.Equal(now.ToString("yyyy-MM"), month.Rows[0].Field<string>("FILLTIME"));
    }

    [Fact]
    public void FailedSaveIsRolledBack()
    {
        RegisterAndLogin(NewTel(), "secret1");
        DateTime now = SystemDataManager.shardedInstance.GetSystemDateTime();
        var dtPurchase = dm.GetPurchaseByID(Guid.NewGuid().ToString());
        DataRow p = AddLine(dtPurchase, "F-1", 2, now);
        var dtStock = dm.GetStock(p);
        AddLine(dtStock, "F-1", 2, now)["BATCH"] = DBNull.Value;
        var ds = new DataSet();
        ds.Tables.AddRange(new[] { dtPurchase, dtStock });
        Assert.Throws<SqlException>(() => SqlServerHelper.UpdateDataSet(ds));
        Assert.Empty(dm.GetPurchaseByID(p["MASTERID"].ToString()).Rows);
        Assert.Empty(dm.GetStock(p).Rows);

        // the same shop registered twice: duplicate key
        var dtShop = dm.GetShopByID(DataManager.shopModel.ShopID);
        DataRow again = dtShop.NewRow();
        again.ItemArray = dtShop.Rows[0].ItemArray;
        dtShop.Rows.Add(again);
        Assert.Equal(2627, Assert.Throws<SqlException>(() => SqlServerHelper.UpdateDataTable(dtShop)).Number);
    }

    [Fact]
    public void EditAndDeleteGoThroughGeneratedCommands()
    {
        RegisterAndLogin(NewTel(), "secret1");
        var dt = dm.GetPurchaseByID(Guid.NewGuid().ToString());
        string id = AddLine(dt, "E-1", 1, SystemDataManager.shardedInstance.GetSystemDateTime())["MASTERID"].ToString();
        SqlServerHelper.UpdateDataTable(dt);

        dt = dm.GetPurchaseByID(id);
        var stale = dm.GetPurchaseByID(id);
        dt.Rows[0]["QUANTITY"] = 9;
        dt.Rows[0]["REMARK"] = "改";
        SqlServerHelper.UpdateDataTable(dt);
        var back = dm.GetPurchaseByID(id).Rows[0];
        Assert.Equal(9, back["QUANTITY"]);
        Assert.Equal("改", back["REMARK"]);

        stale.Rows[0]["QUANTITY"] = 8;
        Assert.Throws<DBConcurrencyException>(() => SqlServerHelper.UpdateDataTable(stale));

        dt = dm.GetPurchaseByID(id);
        dt.Rows[0].Delete();
        SqlServerHelper.UpdateDataTable(dt);
        Assert.Empty(dm.GetPurchaseByID(id).Rows);
    }
}
