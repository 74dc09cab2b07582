/*
 * Shared list form for one product attribute (brand, name, colour or size): a single text column
 * plus a serial number, with no query strip. New rows get the current shop and the next serial
 * number. Saving is refused while any current row has a blank value. The subclass supplies the
 * column, its caption and the loader that GetData calls.
 */
using System;
using System.Data;
using DBUtility;
using Utility;
using DevExpress.XtraBars;

namespace UI
{
    /// <summary>
    /// 商品品牌、名称、颜色、尺码列表的共同基类：一个名称列和序号，进销存的商品编辑框按序号提供这些值
    /// </summary>
    public class BD_Product : BaseGridForm
    {
        private string field, caption;
        private Func<DataTable> getList;

        #region 构造

        /// <summary>
        /// The query panel is hidden, because every row is loaded and there are no filters.
        /// </summary>
        protected BD_Product(string field, string caption, Func<DataTable> getList)
        {
            //没有查询条件
            this.scrollPanel.Visible = false;
            this.field = field;
            this.caption = caption;
            this.getList = getList;
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(new BarButtonItem[] { btnNew, btnDelete, btnSave, btnRefresh, btnClose });
                GridColumnHelper.CreateColumn(grv, field, caption, 150, true);
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "SerialNumber", "序号", 60, true));
                InitGridControl(grd);
            };
            this.Shown += (sender, e) => Action_Refresh();
        }
        #endregion

        #region 重载增存查

        /// <summary>
        /// 新增，序号排在最后
        /// </summary>
        protected override void Action_New()
        {
            DataRow dr = dtMaster.NewRow();
            dr[masterID] = Guid.NewGuid();
            dr["ShopID".ToUpper()] = DataManager.userModel.ShopID;
            // Takes the highest serial number plus one; with 1, 2 and 5 already present, the new
            // row gets 6, and gaps are not filled.
            dr["SerialNumber".ToUpper()] = CalculateHelper.ConvertToInt(dtMaster.Compute("max(SerialNumber)", "")) + 1;
            dtMaster.Rows.Add(dr);
            btnSave.Enabled = true;
        }

        /// <summary>
        /// 保存：名称必填
        /// </summary>
        protected override bool Action_Save()
        {
            // Validates the grid editors before checking any rows.
            if (!GridHelper.ValidateGridEditor(grid)) return false;
            // Select() with no arguments returns only current rows, so deleted rows are not
            // checked.
            foreach (DataRow dr in dtMaster.Select())
            {
                // DBUtility's null becomes "" through string.Concat, and Trim makes a value of
                // only spaces count as blank as well.
                if (string.Concat(dr[field]).Trim() == "")
                {
                    ShowMessageAutoHide(caption + "不能为空");
                    return false;
                }
            }
            return base.Action_Save();
        }

        protected override void GetData()
        {
            dtMaster = getList();
        }
        #endregion
    }
}
