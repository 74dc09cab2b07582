/*
 * Shared list form for staff and members: a query row with name and phone, matching grid columns,
 * and new rows and Excel imports stamped with the current shop. A subclass passes the name column,
 * a column that new rows set to 0, and a lookup that takes the name and phone query texts. On
 * Load, the subclass's InitData runs before the grid is initialised. On Shown, the list is
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Utility;

namespace UI
{
    /// <summary>
    /// 店员、会员列表的共同基类：按姓名、手机查询
    /// </summary>
    public class BD_Person : BaseGridForm
    {
        private string nameField, defaultField;
        /// <summary>
        /// Called by GetData with the name and phone texts, each an empty string when its editor is
        /// blank.
        /// </summary>
        private Func<string, string, DataTable> getList;

        #region 构造

        /// <summary>
        /// 新增行的defaultField为0
        /// </summary>
        protected BD_Person(string nameField, string defaultField, Func<string, string, DataTable> getList)
        {
            this.nameField = nameField;
            this.defaultField = defaultField;
            this.getList = getList;
            // InitData, which is virtual, runs on Load rather than in the constructor, so subclass
            // fields set in their own constructors (such as masterID in BD_User) are already in
            // place.
            this.Load += (sender, e) =>
            {
                InitData();
                InitGridControl(grd);
            };
            this.Shown += (sender, e) => Action_Refresh();
        }
        #endregion

        #region 初始化

        /// <summary>
        /// 查询条件，姓名、手机列；子类先放工具栏，后加自己的列
        /// </summary>
        protected virtual void InitData()
        {
            EditorCreateHelper.CreateTextEdit(nameField, "姓名", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("Tel", "手机", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            CreateQueryButtonEdit(scrollPanel, null);

            GridColumnHelper.CreateColumn(grv, nameField, "姓名", 100, true);
            GridColumnHelper.CreateColumn(grv, "Tel", "手机", 120, true);
        }
        #endregion

        #region 重载增存导查

        /// <summary>
        /// 新增，店铺为当前店铺
        /// </summary>
        protected override void Action_New()
        {
            DataRow dr = dtMaster.NewRow();
            // Fills whichever column masterID names, which is MASTERID by default and USERID for
            // staff.
            dr[masterID] = Guid.NewGuid();
            dr["ShopID".ToUpper()] = DataManager.userModel.ShopID;
            // Column names are upper-cased, so for members "Score" sets SCORE to 0 and for staff
            // "IsAdmin" sets ISADMIN to 0.
            dr[defaultField.ToUpper()] = 0;
            dtMaster.Rows.Add(dr);
            // The new row is unsaved, so Save is enabled.
            btnSave.Enabled = true;
        }

        /// <summary>
        /// 导入Excel，店铺为当前店铺
        /// </summary>
        protected override void Action_Open()
        {
            ImportExcel(new Dictionary<string, object> { { "ShopID", DataManager.userModel.ShopID } });
        }

        protected override void GetData()
        {
            // Editors are looked up by upper-cased field name, so the name editor must already
            // have been created under nameField by InitData.
            dtMaster = getList(string.Concat(baseEditDictionary[nameField.ToUpper()].EditValue), string.Concat(baseEditDictionary["Tel".ToUpper()].EditValue));
        }
        #endregion
    }
}
