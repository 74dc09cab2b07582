/*
 * Builds SQL Server query text for shops, users, members, product lookup lists, stock, prices,
 * purchases, sales, overages and shortages, plus sales and stock reports. It runs the text through
 * SqlServerHelper, either as a DataTable query or as an update. Most queries are scoped to the
 * shop of the static userModel, so userModel must be assigned first; otherwise reading its ShopID
 * throws NullReferenceException. Values passed in are embedded as quoted literals after SqlSafe
 * doubles their quotes, and optional filters are SqlStringHelper fragments appended after the shop
 * condition. The row-based overloads turn DataRows into underscore-joined product keys and match
 * them against the same concatenation built in SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 数据管理类
    /// </summary>
    public class DataManager
    {
        #region 单例模式

        /// <summary>
        /// Created lazily by sharedInstance; the instance has no fields of its own, and all shared
        /// state lives in the static fields below.
        /// </summary>
        private static DataManager instance;

        /// <summary>
        /// Serialises creation so that concurrent first calls still get a single instance.
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// Its ShopID scopes most queries below; this class reads it but never assigns it.
        /// </summary>
        public static UserModel userModel;

        /// <summary>
        /// Kept beside userModel; nothing in this class reads it.
        /// </summary>
        public static ShopModel shopModel;

        /// <summary>
        /// 单例对象
        /// </summary>
        public static DataManager sharedInstance
        {
            get
            {
                // The lock is taken on every read of the property, not only on the first.
                lock (locker)
                {
                    if (instance == null)
                        instance = new DataManager();

                    return instance;
                }
            }
        }

        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlSafe(string value)
        {
            // Doubles single quotes so that it's becomes it''s and stays inside its literal; null
            // stays null, and string.Format renders it as an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        #region Shop表

        /// <summary>
        /// Neither shop lookup reads userModel, so both work before a user is set.
        /// </summary>
        public DataTable GetShopByTel(string tel)
        {
            string sql = string.Format("select * from BD_Shop where Tel='{0}'", SqlSafe(tel));
            return SqlServerHelper.GetDataTable(sql, "BD_Shop", "");
        }

        public DataTable GetShopByID(string shopID)
        {
            string sql = string.Format("select * from BD_Shop where ShopID='{0}'", SqlSafe(shopID));
            return SqlServerHelper.GetDataTable(sql, "BD_Shop", "");
        }

        #endregion

        #region User表

        /// <summary>
        /// Lists users of the current shop, narrowed by the name and phone fragments and ordered by
        /// UserName.
        /// </summary>
        public DataTable GetUser(string userName, string tel)
        {
            string sql = string.Format("select * from BD_User where ShopID='{0}'", userModel.ShopID);
            sql += SqlStringHelper.GetLikeString("UserName", userName);
            sql += SqlStringHelper.GetLikeString("Tel", tel);
            sql += " order by UserName";
            return SqlServerHelper.GetDataTable(sql, "BD_User", "");
        }

        /// <summary>
        /// Unlike GetUser, this lookup is not limited to the current shop and does not need
        /// userModel.
        /// </summary>
        public DataTable GetUserByTel(string tel)
        {
            string sql = string.Format("select * from BD_User where Tel='{0}'", SqlSafe(tel));
            return SqlServerHelper.GetDataTable(sql, "BD_User", "");
        }

        /// <summary>
        /// Takes the shop explicitly, so it works without userModel.
        /// </summary>
        public DataTable GetUserByShopIDAndTel(string shopID, string tel)
        {
            string sql = string.Format("select * from BD_User where ShopID='{0}' and Tel='{1}'", SqlSafe(shopID), SqlSafe(tel));
            return SqlServerHelper.GetDataTable(sql, "BD_User", "");
        }

        public void UpdateUserSkinName(string userID,string skinName)
        {
            SqlServerHelper.ExecuteNonQuery(CommandType.Text, string.Format("update BD_User set SkinName='{0}' where UserID='{1}'", SqlSafe(skinName), SqlSafe(userID)));
        }

        /// <summary>
        /// The new password is stored hashed with a fresh random salt, so saving the same password
        /// twice gives different text; CheckPassWord reads the salt back out of it.
        /// </summary>
        public void UpdateUserPassWord(string userID, string passWord)
        {
            SqlServerHelper.ExecuteNonQuery(CommandType.Text, string.Format("update BD_User set PassWord='{0}' where UserID='{1}'", SqlSafe(UserModel.HashPassWord(passWord)), SqlSafe(userID)));
        }

        #endregion

        #region Member表

        public DataTable GetMember(string memberName, string tel)
        {
            string sql = string.Format("select * from BD_Member where ShopID='{0}'", userModel.ShopID);
            sql += SqlStringHelper.GetLikeString("MemberName", memberName);
            sql += SqlStringHelper.GetLikeString("Tel", tel);
            sql += " order by MemberName";
            return SqlServerHelper.GetDataTable(sql, "BD_Member", "");
        }

        /// <summary>
        /// Exact phone match within the current shop, ordered by name.
        /// </summary>
        public DataTable GetMemberByTel(string tel)
        {
            string sql = string.Format("select * from BD_Member where ShopID='{0}' and Tel='{1}' order by MemberName", userModel.ShopID, SqlSafe(tel));
            return SqlServerHelper.GetDataTable(sql, "BD_Member", "");
        }

        public DataTable GetMemberByWeChat(string weChat)
        {
            string sql = string.Format("select * from BD_Member where ShopID='{0}' and WeChat='{1}' order by MemberName", userModel.ShopID, SqlSafe(weChat));
            return SqlServerHelper.GetDataTable(sql, "BD_Member", "");
        }

        /// <summary>
        /// Collects each distinct non-empty TEL from the given rows and fetches the matching
        /// members in one query. Every row must have a TEL column.
        /// </summary>
        public DataTable GetMember(params DataRow[] rows)
        {
            List<string> tels = new List<string>();
            foreach (DataRow row in rows)
            {
                string tel = Convert.ToString(row["Tel".ToUpper()]);
                if (!string.IsNullOrEmpty(tel) && !tels.Contains(tel))
                    tels.Add(tel);
            }

            string sql = string.Format("select * from BD_Member where ShopID='{0}'", userModel.ShopID);
            // With no phones, the condition 1=2 makes the query match nothing instead of every
            // member of the shop.
            if (tels.Count == 0)
            {
                sql += " and 1=2";
            }
            else
            {
                sql += string.Format(" and Tel in (");
                foreach (string tel in tels)
                    sql += string.Format("'{0}',", SqlSafe(tel));
                // Drops the trailing comma: phones 111 and 222 give " and Tel in ('111','222')".
                sql = sql.Substring(0, sql.Length - 1) + ")";
            }
            return SqlServerHelper.GetDataTable(sql, "BD_Member", "");
        }

        #endregion

        #region ProductBrand表

        /// <summary>
        /// This and the three lookups below read one shop-scoped list each, in SerialNumber order.
        /// </summary>
        public DataTable GetProductBrand()
        {
            string sql = string.Format("select * from BD_ProductBrand where ShopID='{0}' order by SerialNumber", userModel.ShopID);
            return SqlServerHelper.GetDataTable(sql, "BD_ProductBrand", "");
        }

        #endregion

        #region ProductName表

        public DataTable GetProductName()
        {
            string sql = string.Format("select * from BD_ProductName where ShopID='{0}' order by SerialNumber", userModel.ShopID);
            return SqlServerHelper.GetDataTable(sql, "BD_ProductName", "");
        }

        #endregion

        #region ProductColor表

        public DataTable GetProductColor()
        {
            string sql = string.Format("select * from BD_ProductColor where ShopID='{0}' order by SerialNumber", userModel.ShopID);
            return SqlServerHelper.GetDataTable(sql, "BD_ProductColor", "");
        }

        #endregion

        #region ProductSize表

        public DataTable GetProductSize()
        {
            string sql = string.Format("select * from BD_ProductSize where ShopID='{0}' order by SerialNumber", userModel.ShopID);
            return SqlServerHelper.GetDataTable(sql, "BD_ProductSize", "");
        }

        #endregion

        #region Stock表

        /// <summary>
        /// fuzzy switches article number and batch between the LIKE and the equality fragments;
        /// brand, name, colour and size always use equality.
        /// </summary>
        public DataTable GetStock(string productBrand, string productName, string productArticleNum, string productColor, string productSize, string batch, bool fuzzy = true)
        {
            string part = "";
            part += SqlStringHelper.GetEqualString("ProductBrand", productBrand);
            part += SqlStringHelper.GetEqualString("ProductName", productName);
            if (fuzzy)
                part += SqlStringHelper.GetLikeString("ProductArticleNum", productArticleNum);
            else
                part += SqlStringHelper.GetEqualString("ProductArticleNum", productArticleNum);
            part += SqlStringHelper.GetEqualString("ProductColor", productColor);
            part += SqlStringHelper.GetEqualString("ProductSize", productSize);
            if (fuzzy)
                part += SqlStringHelper.GetLikeString("Batch", batch);
            else
                part += SqlStringHelper.GetEqualString("Batch", batch);

            // T adds PRODUCT, the six-part key, and PRODUCT2, the four-part key without size and
            // batch. P takes the latest PURCHASEPRICE by FillTime for the exact six-part key. S
            // takes the latest SELLPRICE, DISCOUNT, FILLER and FILLTIME for the four-part key, so
            // every size and batch of one colour shares a price. OUTER APPLY keeps stock rows with
            // no match, leaving their P and S columns NULL.
            string sql = string.Format(@"with T  
as  
(  
select *,
       ProductBrand + '_' + ProductName + '_' + ProductArticleNum + '_' + ProductColor + '_' + ProductSize + '_' + Batch as PRODUCT,
       ProductBrand + '_' + ProductName + '_' + ProductArticleNum + '_' + ProductColor as PRODUCT2
  from ST_Stock
 where ShopID = '{0}' {1}
)

select T.*, P.*, S.*
  from T
 outer apply (select TOP(1) PURCHASEPRICE
                from ST_Purchase
               where ShopID = '{0}'
                 and ProductBrand + '_' + ProductName + '_' + ProductArticleNum + '_' + ProductColor + '_' + ProductSize + '_' + Batch = T.PRODUCT
               order by FillTime desc) P

 outer apply (select TOP(1) SELLPRICE,DISCOUNT,FILLER,FILLTIME
                from ST_Price
               where ShopID = '{0}'
                 and ProductBrand + '_' + ProductName + '_' + ProductArticleNum + '_' + ProductColor = T.PRODUCT2
               order by FillTime desc) S
 order by T.ProductBrand,
          T.ProductName,
          T.ProductArticleNum,
          T.ProductColor,
          T.ProductSize,
          T.Batch", userModel.ShopID, part);

            return SqlServerHelper.GetDataTable(sql, "ST_Stock", "");
        }

        /// <summary>
        /// Builds one key per row, for example B_N_A1_Red_M_01, drops repeats, and selects the
        /// stock rows whose concatenated columns equal any key.
        /// </summary>
        public DataTable GetStock(params DataRow[] rows)
        {
            List<string> products = new List<string>();
            foreach (DataRow row in rows)
            {
                string product = string.Format("{0}_{1}_{2}_{3}_{4}_{5}",
                    row["ProductBrand".ToUpper()],
                    row["ProductName".ToUpper()],
                    row["ProductArticleNum".ToUpper()],
                    row["ProductColor".ToUpper()],
                    row["ProductSize".ToUpper()],
                    row["Batch".ToUpper()]);
                if (!string.IsNullOrEmpty(product) && !products.Contains(product))
                    products.Add(product);
            }

            string sql = string.Format("select * from ST_Stock where ShopID='{0}'", userModel.ShopID);
            if (products.Count == 0)
            {
                // An empty key list matches nothing, as in GetMember.
                sql += " and 1=2";
            }
            else
            {
                sql += string.Format(" and ProductBrand+'_'+ProductName+'_'+ProductArticleNum+'_'+ProductColor+'_'+ProductSize+'_'+Batch in (");
                foreach (string product in products)
                    sql += string.Format("'{0}',", SqlSafe(product));
                // Removes the last comma before closing the IN list.
                sql = sql.Substring(0, sql.Length - 1) + ")";
            }
            sql += " order by ProductBrand,ProductName,ProductArticleNum,ProductColor,ProductSize,Batch";
            return SqlServerHelper.GetDataTable(sql, "ST_Stock", "");
        }

        /// <summary>
        /// Same pattern with the four-part key, so it returns every price row for those brand,
        /// name, article and colour combinations, whatever their size or batch.
        /// </summary>
        public DataTable GetPrice(params DataRow[] rows)
        {
            List<string> products = new List<string>();
            foreach (DataRow row in rows)
            {
                string product = string.Format("{0}_{1}_{2}_{3}",
                    row["ProductBrand".ToUpper()],
                    row["ProductName".ToUpper()],
                    row["ProductArticleNum".ToUpper()],
                    row["ProductColor".ToUpper()]);
                if (!string.IsNullOrEmpty(product) && !products.Contains(product))
                    products.Add(product);
            }

            string sql = string.Format("select * from ST_Price where ShopID='{0}'", userModel.ShopID);
            if (products.Count == 0)
            {
                sql += " and 1=2";
            }
            else
            {
                sql += string.Format(" and ProductBrand+'_'+ProductName+'_'+ProductArticleNum+'_'+ProductColor in (");
                foreach (string product in products)
                    sql += string.Format("'{0}',", SqlSafe(product));
                sql = sql.Substring(0, sql.Length - 1) + ")";
            }
            sql += " order by ProductBrand,ProductName,ProductArticleNum,ProductColor";
            return SqlServerHelper.GetDataTable(sql, "ST_Price", "");
        }
        #endregion

        #region Price表

        /// <summary>
        /// Matches brand, name and article only, so price rows for every colour come back.
        /// </summary>
        public DataTable GetPrice(string productBrand, string productName, string productArticleNum)
        {
            string sql = string.Format("select * from ST_Price where ShopID='{0}' and ProductBrand='{1}' and ProductName='{2}' and ProductArticleNum='{3}'",
                userModel.ShopID, SqlSafe(productBrand), SqlSafe(productName), SqlSafe(productArticleNum));
            return SqlServerHelper.GetDataTable(sql, "ST_Price", "");
        }

        #endregion

        #region Purchase表

        /// <summary>
        /// Time bounds on FillTime come from SqlStringHelper. Article number and batch use LIKE
        /// fragments and the other columns equality. Rows are ordered by FillTime, then by the
        /// product columns.
        /// </summary>
        public DataTable GetPurchase(string startDate, string endDate, string productBrand, string productName, string productArticleNum, string productColor, string productSize, string batch)
        {
            string sql = string.Format("select * from ST_Purchase where ShopID='{0}'", userModel.ShopID);
            sql += SqlStringHelper.GetStartTimeString("FillTime", startDate, 10);
            sql += SqlStringHelper.GetEndTimeString("FillTime", endDate, 10);
            sql += SqlStringHelper.GetEqualString("ProductBrand", productBrand);
            sql += SqlStringHelper.GetEqualString("ProductName", productName);
            sql += SqlStringHelper.GetLikeString("ProductArticleNum", productArticleNum);
            sql += SqlStringHelper.GetEqualString("ProductColor", productColor);
            sql += SqlStringHelper.GetEqualString("ProductSize", productSize);
            sql += SqlStringHelper.GetLikeString("Batch", batch);
            sql += " order by FillTime,ProductBrand,ProductName,ProductArticleNum,ProductColor,ProductSize,Batch";
            return SqlServerHelper.GetDataTable(sql, "ST_Purchase", "");
        }

        /// <summary>
        /// Returns every purchase row carrying the given MasterID in the current shop.
        /// </summary>
        public DataTable GetPurchaseByID(string masterID)
        {
            string sql = string.Format("select * from ST_Purchase where ShopID='{0}' and MasterID='{1}'", userModel.ShopID, SqlSafe(masterID));
            return SqlServerHelper.GetDataTable(sql, "ST_Purchase", "");
        }

        /// <summary>
        /// Newest first, so row 0 holds the latest purchase of that article in any colour, size or
        /// batch.
        /// </summary>
        public DataTable GetPurchaseLast(string productBrand, string productName, string productArticleNum)
        {
            string sql = string.Format("select * from ST_Purchase where ShopID='{0}' and ProductBrand='{1}' and ProductName='{2}' and ProductArticleNum='{3}' order by FillTime desc", 
                userModel.ShopID, SqlSafe(productBrand), SqlSafe(productName), SqlSafe(productArticleNum));
            return SqlServerHelper.GetDataTable(sql, "ST_Purchase", "");
        }

        #endregion

        #region Sell表

        /// <summary>
        /// Same filters as GetPurchase, plus a LIKE fragment on the buyer's Tel.
        /// </summary>
        public DataTable GetSell(string startDate, string endDate, string productBrand, string productName, string productArticleNum, string productColor, string productSize, string batch, string tel)
        {
            string sql = string.Format("select * from ST_Sell where ShopID='{0}'", userModel.ShopID);
            sql += SqlStringHelper.GetStartTimeString("FillTime", startDate, 10);
            sql += SqlStringHelper.GetEndTimeString("FillTime", endDate, 10);
            sql += SqlStringHelper.GetEqualString("ProductBrand", productBrand);
            sql += SqlStringHelper.GetEqualString("ProductName", productName);
            sql += SqlStringHelper.GetLikeString("ProductArticleNum", productArticleNum);
            sql += SqlStringHelper.GetEqualString("ProductColor", productColor);
            sql += SqlStringHelper.GetEqualString("ProductSize", productSize);
            sql += SqlStringHelper.GetLikeString("Batch", batch);
            sql += SqlStringHelper.GetLikeString("Tel", tel);
            sql += " order by FillTime,ProductBrand,ProductName,ProductArticleNum,ProductColor,ProductSize,Batch";
            return SqlServerHelper.GetDataTable(sql, "ST_Sell", "");
        }

        public DataTable GetSellByID(string masterID)
        {
            string sql = string.Format("select * from ST_Sell where ShopID='{0}' and MasterID='{1}'", userModel.ShopID, SqlSafe(masterID));
            return SqlServerHelper.GetDataTable(sql, "ST_Sell", "");
        }

        #endregion

        #region Overage表

        /// <summary>
        /// Same filter and order pattern as GetPurchase, applied to ST_Overage.
        /// </summary>
        public DataTable GetOverage(string startDate, string endDate, string productBrand, string productName, string productArticleNum, string productColor, string productSize, string batch)
        {
            string sql = string.Format("select * from ST_Overage where ShopID='{0}'", userModel.ShopID);
            sql += SqlStringHelper.GetStartTimeString("FillTime", startDate, 10);
            sql += SqlStringHelper.GetEndTimeString("FillTime", endDate, 10);
            sql += SqlStringHelper.GetEqualString("ProductBrand", productBrand);
            sql += SqlStringHelper.GetEqualString("ProductName", productName);
            sql += SqlStringHelper.GetLikeString("ProductArticleNum", productArticleNum);
            sql += SqlStringHelper.GetEqualString("ProductColor", productColor);
            sql += SqlStringHelper.GetEqualString("ProductSize", productSize);
            sql += SqlStringHelper.GetLikeString("Batch", batch);
            sql += " order by FillTime,ProductBrand,ProductName,ProductArticleNum,ProductColor,ProductSize,Batch";
            return SqlServerHelper.GetDataTable(sql, "ST_Overage", "");
        }

        public DataTable GetOverageByID(string masterID)
        {
            string sql = string.Format("select * from ST_Overage where ShopID='{0}' and MasterID='{1}'", userModel.ShopID, SqlSafe(masterID));
            return SqlServerHelper.GetDataTable(sql, "ST_Overage", "");
        }

        #endregion

        #region Shortage表

        /// <summary>
        /// Same filter and order pattern as GetPurchase, applied to ST_Shortage.
        /// </summary>
        public DataTable GetShortage(string startDate, string endDate, string productBrand, string productName, string productArticleNum, string productColor, string productSize, string batch)
        {
            string sql = string.Format("select * from ST_Shortage where ShopID='{0}'", userModel.ShopID);
            sql += SqlStringHelper.GetStartTimeString("FillTime", startDate, 10);
            sql += SqlStringHelper.GetEndTimeString("FillTime", endDate, 10);
            sql += SqlStringHelper.GetEqualString("ProductBrand", productBrand);
            sql += SqlStringHelper.GetEqualString("ProductName", productName);
            sql += SqlStringHelper.GetLikeString("ProductArticleNum", productArticleNum);
            sql += SqlStringHelper.GetEqualString("ProductColor", productColor);
            sql += SqlStringHelper.GetEqualString("ProductSize", productSize);
            sql += SqlStringHelper.GetLikeString("Batch", batch);
            sql += " order by FillTime,ProductBrand,ProductName,ProductArticleNum,ProductColor,ProductSize,Batch";
            return SqlServerHelper.GetDataTable(sql, "ST_Shortage", "");
        }

        public DataTable GetShortageByID(string masterID)
        {
            string sql = string.Format("select * from ST_Shortage where ShopID='{0}' and MasterID='{1}'", userModel.ShopID, SqlSafe(masterID));
            return SqlServerHelper.GetDataTable(sql, "ST_Shortage", "");
        }

        #endregion

        #region 报表统计

        /// <summary>
        /// 销售统计表
        /// </summary>
        public DataTable GetSellReport(string startDate, string endDate, int formartLength = 10)
        {
            // Style 120 renders FILLTIME as yyyy-mm-dd hh:mi:ss, so formartLength cuts it down to
            // the grouping period: 10 groups by day, 7 by month, 4 by year. With NULLs taken as 0,
            // SELLS sums SELLPRICE*DISCOUNT*QUANTITY and PROFIT sums
            // (SELLPRICE*DISCOUNT−PURCHASEPRICE)*QUANTITY. Price 100, discount 0.8, purchase 50
            // and quantity 2 give SELLS 160 and PROFIT 60. Rounding to two places happens after
            // summing, whereas CalSellSumMoney rounds each row.
            string sql = string.Format(@"select FILLER,
       convert(varchar({1}), FILLTIME, 120) as FILLTIME,
       sum(isnull(QUANTITY, 0)) as QUANTITY,
       cast(sum(isnull(SELLPRICE, 0) * isnull(DISCOUNT, 0) * cast(isnull(QUANTITY, 0) as decimal(18,2))) as decimal(18,2)) as SELLS,
       cast(sum((isnull(SELLPRICE, 0) * isnull(DISCOUNT, 0) - isnull(PURCHASEPRICE, 0)) * cast(isnull(QUANTITY, 0) as decimal(18,2))) as decimal(18,2)) as PROFIT
  from ST_Sell
 where ShopID = '{0}' {2}
 group by FILLER, convert(varchar({1}), FILLTIME, 120)
 order by FILLER, convert(varchar({1}), FILLTIME, 120)", userModel.ShopID, formartLength, SqlStringHelper.GetStartTimeString("FILLTIME", startDate, 10) + SqlStringHelper.GetEndTimeString("FILLTIME", endDate, 10));
            return SqlServerHelper.GetDataTable(sql, "ST_Sell", "");
        }

        /// <summary>
        /// 产品畅销榜
        /// </summary>
        public DataTable GetRanking(string startDate, string endDate)
        {
            // Groups sales by brand, name and article and ranks them by quantity sold, highest
            // first. PRODUCT joins the three parts without separators, and SELLS and PROFIT are
            // computed as in GetSellReport.
            string sql = string.Format(@"select PRODUCTBRAND, PRODUCTNAME, PRODUCTARTICLENUM, PRODUCTBRAND+PRODUCTNAME+PRODUCTARTICLENUM as PRODUCT,
       sum(isnull(QUANTITY, 0)) as QUANTITY,
       cast(sum(isnull(SELLPRICE, 0) * isnull(DISCOUNT, 0) * cast(isnull(QUANTITY, 0) as decimal(18,2))) as decimal(18,2)) as SELLS,
       cast(sum((isnull(SELLPRICE, 0) * isnull(DISCOUNT, 0) - isnull(PURCHASEPRICE, 0)) * cast(isnull(QUANTITY, 0) as decimal(18,2))) as decimal(18,2)) as PROFIT
  from ST_Sell
 where ShopID = '{0}' {1}
 group by PRODUCTBRAND, PRODUCTNAME, PRODUCTARTICLENUM
 order by sum(isnull(QUANTITY, 0)) desc,PRODUCTBRAND, PRODUCTNAME, PRODUCTARTICLENUM", userModel.ShopID, SqlStringHelper.GetStartTimeString("FILLTIME", startDate, 10) + SqlStringHelper.GetEndTimeString("FILLTIME", endDate, 10));
            return SqlServerHelper.GetDataTable(sql, "ST_Sell", "");
        }

        /// <summary>
        /// 商品库存占比统计表
        /// </summary>
        public DataTable GetProportion(string productBrand, string productName)
        {
            // Sums current stock per article of the shop, largest first, optionally narrowed by
            // brand and name fragments.
            string sql = string.Format(@"select PRODUCTBRAND, PRODUCTNAME, PRODUCTARTICLENUM, PRODUCTBRAND+PRODUCTNAME+PRODUCTARTICLENUM as PRODUCT,
       sum(isnull(QUANTITY, 0)) as QUANTITY
  from ST_Stock
 where ShopID = '{0}' {1}
 group by PRODUCTBRAND, PRODUCTNAME, PRODUCTARTICLENUM
 order by sum(isnull(QUANTITY, 0)) desc, PRODUCTBRAND, PRODUCTNAME, PRODUCTARTICLENUM", userModel.ShopID, 
                SqlStringHelper.GetEqualString("ProductBrand", productBrand) + 
                SqlStringHelper.GetEqualString("ProductName", productName));
            return SqlServerHelper.GetDataTable(sql, "ST_Stock", "");
        }

        #endregion
    }
}
