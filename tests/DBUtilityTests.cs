using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using DBUtility;
using Xunit;

// DBUtility's own calls against the database (SQL Server stand-in: bash stubs/SqlServer/start.sh).
// DataManager.userModel is static: test classes that set it share the collection "DataManager".
[Collection("DataManager")]
public class DBUtilityTests
{
    static readonly DataManager dm = DataManager.sharedInstance;

    [Fact]
    public void EditAndDeleteGoThroughGeneratedCommands()
    {
        // The DataManager calls below connect through defaultConnectionString, so it is set before
        // any of them.
        SqlServerHelper.defaultConnectionString = SqlServerHelper.GetConnectionString("defaultConnectionString");
        // userModel is static and shared; a fresh ShopID keeps this row apart from rows other
        // tests write.
        DataManager.userModel = new UserModel { ShopID = Guid.NewGuid().ToString(), UserName = "管理员", IsAdmin = 1 };
        // An ID that matches nothing returns an empty table that still has the columns, used here
        // as the template for the insert.
        var dt = dm.GetPurchaseByID(Guid.NewGuid().ToString());
        DataRow row = dt.NewRow();
        row["MASTERID"] = Guid.NewGuid();
        row["SHOPID"] = DataManager.userModel.ShopID;
        foreach (string c in new[] { "PRODUCTBRAND", "PRODUCTNAME", "PRODUCTARTICLENUM", "PRODUCTCOLOR", "PRODUCTSIZE", "BATCH" }) row[c] = "E-1";
        row["QUANTITY"] = 1;
        row["FILLER"] = DataManager.userModel.UserName;
        row["FILLTIME"] = SystemDataManager.sharedInstance.GetSystemDateTime();
        dt.Rows.Add(row);
        string id = row["MASTERID"].ToString();
        SqlServerHelper.UpdateDataTable(dt);

        dt = dm.GetPurchaseByID(id);
        // A second copy read before the edit. Once dt is saved, its original values no longer
        // match the stored row.
        var stale = dm.GetPurchaseByID(id);
        dt.Rows[0]["QUANTITY"] = 9;
        dt.Rows[0]["REMARK"] = "改";
        SqlServerHelper.UpdateDataTable(dt);
        var back = dm.GetPurchaseByID(id).Rows[0];
        Assert.Equal(9, back["QUANTITY"]);
        Assert.Equal("改", back["REMARK"]);

        // Saving the outdated copy updates no row, which the adapter reports as
        // DBConcurrencyException.
        stale.Rows[0]["QUANTITY"] = 8;
        Assert.Throws<DBConcurrencyException>(() => SqlServerHelper.UpdateDataTable(stale));

        dt = dm.GetPurchaseByID(id);
        // Delete only marks the row as Deleted, so the update sends a DELETE. Rows.Remove would
        // drop it without touching the database.
        dt.Rows[0].Delete();
        SqlServerHelper.UpdateDataTable(dt);
        Assert.Empty(dm.GetPurchaseByID(id).Rows);
    }

    [Fact]
    public void InString_AppendsToAWhereClause()
    {
        // Each value is quoted and its single quotes are doubled. The leading " and " lets the
        // result follow an existing WHERE.
        Assert.Equal(" and ID in ('a','b''c')", SqlStringHelper.GetInString("ID", new List<string> { "a", "b'c" }));
    }

    [Fact]
    public void Weeks_FollowTheYearsFirstWeek_WithoutOverlap()
    {
        DateTime first, last;
        // 2025 starts on a Wednesday, 2027 on a Friday
        CalculateHelper.GetDaysOfWeeks(2025, 2, CalendarWeekRule.FirstFullWeek, out first, out last);
        // Jan 1 2025 is a Wednesday, so the first full week is Mon Jan 6 to Sun Jan 12 and week 2
        // starts Jan 13.
        Assert.Equal(new DateTime(2025, 1, 13), first);
        CalculateHelper.GetDaysOfWeeks(2027, 2, CalendarWeekRule.FirstFourDayWeek, out first, out last);
        // Dec 28 2026 to Jan 3 2027 has only three days in 2027, so week 1 is Jan 4 to 10 and week
        // 2 starts Jan 11.
        Assert.Equal(new DateTime(2027, 1, 11), first);
        CalculateHelper.GetDaysOfWeeks(2025, 1, CalendarWeekRule.FirstDay, out first, out last);
        // Week 1 is Dec 30 to Jan 5, and it ends one second before week 2 starts so the two never
        // share a moment.
        Assert.Equal(new DateTime(2025, 1, 6).AddSeconds(-1), last);
    }
}
