using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using DBUtility;
using Utility;
using Xunit;

namespace Tests.UI
{
    public class UtilityTests
    {
        [Fact]
        public void IsMobilePhone_AcceptsOnly11DigitsStartingWith1()
        {
            Assert.True(RegexHelper.IsMobilePhone("13812345678"));
            foreach (string bad in new[] { "", null, "23812345678", "1381234567", "138123456789", "1381234567a", " 13812345678" })
                Assert.False(RegexHelper.IsMobilePhone(bad));
        }

        [Fact]
        public void GetShortcut_GivesPinyinInitials()
        {
            Assert.Equal("ADDS", ShortcutHelper.GetShortcut("阿迪达斯"));
            Assert.Equal("ZQX", ShortcutHelper.GetShortcut("足球鞋"));
            Assert.Equal("PBX-PRO 2", ShortcutHelper.GetShortcut("跑步鞋-Pro 2"));
            // first and last characters of the first level, and the last of a letter before the next one
            Assert.Equal("AZAB", ShortcutHelper.GetShortcut("啊座澳芭"));
            // second-level characters are not ordered by pinyin: kept
            Assert.Equal("亍", ShortcutHelper.GetShortcut("亍"));
        }

        [Fact]
        public void Encoding_RoundTripsAndSurvivesTheScannedProductCode()
        {
            string brand = "阿迪达斯 A,1%", color = "红", size = "42";
            Assert.Equal(brand, EncodingHelper.UTF8ToString(EncodingHelper.StringToUTF8(brand)));
            // RP_Card prints the code this way; ST_StockDel needs a leading '%' and exactly five comma-separated parts
            string code = string.Format("{0},{1},{2},{3},{4}", EncodingHelper.StringToUTF8(brand), "AB-01",
                EncodingHelper.StringToUTF8(color), EncodingHelper.StringToUTF8(size), "B1");
            Assert.StartsWith("%", code);
            string[] parts = code.Split(',');
            Assert.Equal(5, parts.Length);
            Assert.Equal(brand, EncodingHelper.UTF8ToString(parts[0]));
            Assert.Equal(color, EncodingHelper.UTF8ToString(parts[2].ToLower()));
            Assert.Equal(size, EncodingHelper.UTF8ToString(parts[3]));
        }

        static string NewTel()
        {
            return "139" + new Random().Next(100000000).ToString("D8");
        }

        [Fact]
        public void UpdateDataTable_SavesAllTablesInOneTransaction()
        {
            SqlServerHelper.defaultConnectionString = ConfigurationManager.ConnectionStrings["defaultConnectionString"].ConnectionString;
            // as LoginForm registers a shop: the shop and its first user
            string tel = NewTel();
            DataTable dtShop = DataManager.shardedInstance.GetShopByTel(tel);
            DataRow shop = dtShop.NewRow();
            shop["SHOPID"] = Guid.NewGuid();
            shop["TEL"] = tel;
            dtShop.Rows.Add(shop);
            DataTable dtUser = DataManager.shardedInstance.GetUserByShopIDAndTel(shop["SHOPID"].ToString(), tel);
            DataRow user = dtUser.NewRow();
            user["USERID"] = Guid.NewGuid();
            user["SHOPID"] = shop["SHOPID"];
            user["TEL"] = tel;
            user["PASSWORD"] = "123456";
            dtUser.Rows.Add(user);
            DataHelper.UpdateDataTable(dtShop, dtUser);
            Assert.Equal(DataRowState.Unchanged, shop.RowState);
            Assert.Equal(DataRowState.Unchanged, user.RowState);
            Assert.Single(DataManager.shardedInstance.GetShopByTel(tel).Rows);
            Assert.Single(DataManager.shardedInstance.GetUserByShopIDAndTel(shop["SHOPID"].ToString(), tel).Rows);

            // a user without password fails: the shop saved in the same call is rolled back, the changes stay
            string tel2 = NewTel();
            DataTable dtShop2 = DataManager.shardedInstance.GetShopByTel(tel2);
            DataRow shop2 = dtShop2.NewRow();
            shop2["SHOPID"] = Guid.NewGuid();
            shop2["TEL"] = tel2;
            dtShop2.Rows.Add(shop2);
            DataRow badUser = dtUser.NewRow();
            badUser["USERID"] = Guid.NewGuid();
            badUser["SHOPID"] = shop["SHOPID"];
            badUser["TEL"] = tel2;
            dtUser.Rows.Add(badUser);
            Assert.ThrowsAny<Exception>(() => DataHelper.UpdateDataTable(dtShop2, dtUser));
            Assert.Empty(DataManager.shardedInstance.GetShopByTel(tel2).Rows);
            Assert.Equal(DataRowState.Added, badUser.RowState);

            // rejecting drops them (null entries are skipped, as ST_Sell passes them)
            DataHelper.RejectDataChanges(new DataSet(), dtShop2, null, dtUser);
            Assert.Empty(dtShop2.Rows);
            Assert.Single(dtUser.Rows);
        }

        [Fact]
        public void Sms_CodeGoesToTheOutbox_NonMobileNumbersFail()
        {
            string outbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SmsOutbox"]);
            string tel = NewTel();
            var sent = SMSHelper.SendSMSVerificationCode(tel);
            Assert.False(sent.Item2);
            Assert.Matches("^[0-9]{6}$", sent.Item1);
            string line = File.ReadAllLines(outbox).Last();
            Assert.Contains(tel, line);
            Assert.Contains(sent.Item1, line);

            long length = new FileInfo(outbox).Length;
            var failed = SMSHelper.SendSMSVerificationCode("1234567");
            Assert.True(failed.Item2);
            Assert.Contains("1234567", failed.Item3);
            var ad = SMSHelper.SendSMSAdvertisement("店", "打八折", "13800000000", "路1号", tel + ",abc");
            Assert.True(ad.Item1);
            Assert.False(string.IsNullOrEmpty(ad.Item2));
            Assert.Equal(length, new FileInfo(outbox).Length);
        }
    }
}
