/*
 * A purchase-records list form that shows records in a grid, with query editors in a panel docked
 * below it. GetData fills dtMaster from the date range and product criteria entered in that panel.
 * New, edit, delete and purchase return each go through a dialog or a confirmation, then adjust
 * dtStock through AddStock or DeleteStock, sometimes build a price table with ModifyPrice, and
 * save the tables together through Action_Save2. The grid computes the discounted price and the
 * amount itself, and colours some cells red. Load builds the buttons, editors and columns first,
 * and Shown then runs the first refresh.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Utility;
using UI.Properties;
using DBUtility;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;

namespace UI
{
    /// <summary>
    /// 进销存采购
    /// </summary>
    public class ST_Purchase : BaseForm1
    {
        public GridControl grd;
        public GridView grv;
        /// <summary>
        /// Holds the date, product and query-button editors that GetData reads back through
        /// baseEditDictionary.
        /// </summary>
        public XtraScrollableControl scrollPanel;

        #region 构造

        private System.ComponentModel.IContainer components = null;

        public ST_Purchase()
        {
            InitializeComponent();
            RegisterEvent();
        }
        #endregion

        #region 初始化

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            SetFillMode("FILLER", "FILLTIME", true);

            //查询条件初始化
            DateTime now = SystemDataManager.sharedInstance.GetSystemDateTime();
            // Both ends of the date range start at the same value taken from GetSystemDateTime
            // rather than the local clock.
            EditorCreateHelper.CreateDateEdit("StartDate", "日期", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, "yyyy-MM-dd").EditValue = now;
            EditorCreateHelper.CreateDateEdit("EndDate", "——", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, "yyyy-MM-dd").EditValue = now;
            // GetData reads the ProductBrand, ProductName, ProductArticleNum, ProductColor,
            // ProductSize and Batch entries of baseEditDictionary, and none of them is created by
            // name here, so they depend on this call.
            CreateProductEigenvalueEdits(scrollPanel, false, false, false);
            CreateQueryButtonEdit(scrollPanel, null);

            //数据列初始化
            GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, true, true);
            EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "Discount", "折扣", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false));
            // DiscountSellPrice and Money are Decimal unbound columns, so their cells are filled
            // by the CustomUnboundColumnData handler in RegisterEvent and not read from dtMaster.
            EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "DiscountSellPrice", "折后价格", 60, true, UnboundColumnType.Decimal, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false));
            // Quantity and Money carry Sum summaries, so the grid totals the quantity and the
            // purchase amount over the shown rows.
            EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "Quantity", "数量", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false));
            GridColumnHelper.CreateColumn(grv, "Money", "采购金额", 80, true, UnboundColumnType.Decimal, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false);
            GridColumnHelper.CreateColumn(grv, "Filler", "填写人", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            GridColumnHelper.CreateColumn(grv, "FillTime", "填写时间", 140, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            EditorCreateHelper.CreateRepositoryItemMemoEdit(GridColumnHelper.CreateColumn(grv, "Remark", "备注", 300, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false));
        }
        #endregion

        #region 重载增删撤打查

        /// <summary>
        /// 新增采购记录
        /// </summary>
        protected override void Action_New()
        {
            using (ST_StockAdd form = new ST_StockAdd())
            {
                form.Text = "增加采购记录";
                form.dtMaster = dtMaster;
                form.stockType = StockType.Purchase;
                // Only a Yes result saves anything; any other result leaves dtStock and the price
                // table untouched.
                if (form.ShowDialog() == DialogResult.Yes)
                {
                    // The order is fixed: stock is added for the new rows first, then ModifyPrice
                    // builds a price table from the same rows, and both tables go to one
                    // Action_Save2 call.
                    AddStock(true, form.rows);
                    DataTable dtPrice = ModifyPrice(true, form.rows);
                    Action_Save2(true, new DataTable[] { dtStock, dtPrice });
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        protected override void Action_Delete()
        {
            DataRow[] rows = GetSelectedRows(grv, true);
            if (rows.Length == 0)
            {
                // Nothing is deleted when no row is selected.
                ShowMessageAutoHide("", 1000);
            }
            else if (MessageBoxHelper.ShowQuestion("是否删除？", true, "问题") == DialogResult.Yes)
            {
                // DeleteStock runs before the rows are marked deleted, because a deleted DataRow's
                // current values can no longer be read.
                DeleteStock(true, rows);
                foreach (DataRow row in rows)
                {
                    row.Delete();
                }
                Action_Save2(true, new DataTable[] { dtStock });
            }
        }

        /// <summary>
        /// 采购退货
        /// </summary>
        protected override void Action_Revoke()
        {
            using (ST_StockDel form = new ST_StockDel())
            {
                form.Text = "增加采购退货记录";
                form.dtMaster = dtMaster;
                form.stockType = StockType.Purchase;
                if (form.ShowDialog() == DialogResult.Yes)
                {
                    // DeleteStock sees each row with its original quantity. Only after that is the
                    // quantity negated, so 5 becomes -5 in the saved row.
                    DeleteStock(true, form.rows);
                    foreach (DataRow row in form.rows)
                    {
                        row["Quantity".ToUpper()] = -CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]);
                    }
                    Action_Save2(true, new DataTable[] { dtStock });
                }
            }
        }

        /// <summary>
        /// 打开子窗体
        /// </summary>
        protected override void ShowChildForm(DataRow drMaster, BarButtonItem btn)
        {
            BaseForm form = CreateChildForm(drMaster, btn);
            if (form == null) return;
            using (form)
            {
                DialogResult result = form.ShowDialog();
                // A preview dialog returns here whatever its result, so it neither saves nor
                // rejects any changes.
                if (btn.Equals(btnPreview)) return;
                if (result == DialogResult.Yes)
                {
                    // Reloads the saved version of the edited record by its master ID, so the old
                    // values can be compared with the new ones in drMaster.
                    DataTable dtOld = DataManager.sharedInstance.GetPurchaseByID(string.Concat(drMaster[masterID]));
                    if (dtOld.Rows.Count > 0)
                    {
                        // When a saved version exists, stock is loaded for both the old and the
                        // new row, and the old row's stock is removed before the new row's stock
                        // is added below.
                        dtStock = DataManager.sharedInstance.GetStock(new DataRow[] { drMaster, dtOld.Rows[0] });
                        DeleteStock(false, new DataRow[] { dtOld.Rows[0] });
                    }
                    else
                    {
                        dtStock = DataManager.sharedInstance.GetStock(new DataRow[] { drMaster });
                    }
                    // AddStock and DeleteStock are called with false here, while Action_New and
                    // Action_Delete pass true.
                    AddStock(false, new DataRow[] { drMaster });
                    DataTable dtPrice = ModifyPrice(true, new DataRow[] { drMaster });
                    Action_Save2(true, new DataTable[] { dtStock, dtPrice });
                }
                else
                {
                    // Any result other than Yes discards the dialog's pending edits in ds, so the
                    // grid returns to its saved values.
                    DataHelper.RejectDataChanges(ds);
                }
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        protected override void Action_Print()
        {
            DataRow[] rows = GetSelectedRows(grv, false);
            if (rows.Length == 0)
            {
                ShowMessageAutoHide("", 1000);
            }
            else
            {
                // The printer is looked up once for all selected rows. If none is found, each
                // report is still created and disposed, but nothing is printed.
                string printer = HardWareHelper.GetCardPrinter();
                foreach (DataRow row in rows)
                {
                    using (RP_Card report = new RP_Card())
                    {
                        report.row = row;
                        if (!string.IsNullOrEmpty(printer)) report.Print(printer);
                    }
                }
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        protected override void GetData()
        {
            #region 数据查询
            // string.Concat turns a null EditValue into an empty string, and a date EditValue into
            // its default ToString text rather than the yyyy-MM-dd display mask.
            string startDate = string.Concat(baseEditDictionary["StartDate".ToUpper()].EditValue);
            string endDate = string.Concat(baseEditDictionary["EndDate".ToUpper()].EditValue);
            string productBrand = string.Concat(baseEditDictionary["ProductBrand".ToUpper()].EditValue);
            string productName = string.Concat(baseEditDictionary["ProductName".ToUpper()].EditValue);
            string productArticleNum = string.Concat(baseEditDictionary["ProductArticleNum".ToUpper()].EditValue);
            string productColor = string.Concat(baseEditDictionary["ProductColor".ToUpper()].EditValue);
            string productSize = string.Concat(baseEditDictionary["ProductSize".ToUpper()].EditValue);
            string batch = string.Concat(baseEditDictionary["Batch".ToUpper()].EditValue);
            dtMaster = DataManager.sharedInstance.GetPurchase(startDate, endDate, productBrand, productName, productArticleNum, productColor, productSize, batch);
            #endregion
        }
        #endregion

        #region 事件
        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            // The editors and columns are built on Load, before Shown triggers the first refresh,
            // so the query criteria and grid columns exist when data arrives.
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(new BarButtonItem[] { btnNew, btnEdit, btnDelete, btnPreview, btnRevoke, btnPrint, btnRefresh, btnExport, btnClose });
                SetBarButtonItem(btnRevoke, "采购退货", Resources.Action_Cancel);
                SetBarButtonItem(btnPrint, "打印商品标签", null);

                InitData();
                GridHelper.InitGridView(grv, GridType.MasterReadOnly, true, EditorShowMode.Default, "", false, false);
                InitGridControl(grd);
            };

            this.Shown += (sender, e) => Action_Refresh();

            grv.CustomUnboundColumnData += (sender, e) =>
            {
                DataRowView row = e.Row as DataRowView;
                if (row == null) return;
                // Field names are compared in upper case, so a column whose FieldName is not upper
                // case would get no value here.
                if (e.IsGetData && e.Column.FieldName == "DiscountSellPrice".ToUpper())
                {
                    // The discounted price is SellPrice times Discount, rounded to 2 places. For
                    // example, 199 × 0.85 gives 169.15.
                    e.Value = Math.Round(CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]), 2);
                }
                else if (e.IsGetData && e.Column.FieldName == "Money".ToUpper())
                {
                    // The amount uses PurchasePrice and the whole-number quantity. For example,
                    // 12.5 × 3 gives 37.50, and a returned row with quantity -3 gives -37.50.
                    e.Value = Math.Round(CalculateHelper.ConventToDecimal(row["PurchasePrice".ToUpper()]) * CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]), 2);
                }
            };

            grv.CustomDrawCell += (sender, e) =>
            {
                if (e.Column.FieldName.ToUpper() == "Filler".ToUpper())
                {
                    // The filler name is drawn red unless the current user is an admin (IsAdmin ==
                    // 1) or is that filler.
                    if (DataManager.userModel.IsAdmin == 1 || DataManager.userModel.UserName == string.Concat(e.CellValue))
                        e.Appearance.ForeColor = Color.Empty;
                    else
                        e.Appearance.ForeColor = Color.Red;
                }
                else if (e.Column.FieldName.ToUpper() == "Discount".ToUpper())
                {
                    // Any discount other than exactly 1 is drawn red, so a full-price row looks
                    // normal and a row at 0.9 stands out.
                    if (CalculateHelper.ConventToDecimal(e.CellValue) == 1)
                        e.Appearance.ForeColor = Color.Empty;
                    else
                        e.Appearance.ForeColor = Color.Red;
                }
            };
        }
        #endregion


        #region 窗体控件

        #region designer

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.grd = new DevExpress.XtraGrid.GridControl();
            this.grv = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).BeginInit();
            this.SuspendLayout();
            // 
            // grd
            // 
            this.grd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd.Location = new System.Drawing.Point(0, 0);
            this.grd.MainView = this.grv;
            this.grd.Name = "grd";
            this.grd.Size = new System.Drawing.Size(776, 482);
            this.grd.TabIndex = 101;
            this.grd.UseDisabledStatePainter = false;
            this.grd.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grv});
            // 
            // grv
            // 
            this.grv.GridControl = this.grd;
            this.grv.Name = "grv";
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Location = new System.Drawing.Point(0, 482);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(776, 30);
            this.scrollPanel.TabIndex = 100;
            // 
            // ST_Purchase
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 535);
            this.Controls.Add(this.grd);
            this.Controls.Add(this.scrollPanel);
            this.Name = "ST_Purchase";
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            this.Controls.SetChildIndex(this.grd, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
        #endregion
    }
}
