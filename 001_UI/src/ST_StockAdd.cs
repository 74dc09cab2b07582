using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using UI.Properties;
using DBUtility;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace UI
{
    /// <summary>
    /// 新商品入库（采购、盘盈）：逐行录入，确定后加入调用方的dtMaster
    /// </summary>
    public class ST_StockAdd : BaseForm1
    {
        public GridControl grd;
        public GridView grv;
        public XtraScrollableControl scrollPanel;

        #region 域值类
        public DataTable dtSelect;
        public DataRow[] rows;
        public StockType stockType = StockType.Other;
        #endregion

        private System.ComponentModel.IContainer components = null;

        public ST_StockAdd()
        {
            InitializeComponent();
            RegisterEvent();
        }

        #region 初始化
        private void InitData()
        {
            bool purchase = stockType == StockType.Purchase;
            CreateProductEigenvalueEdits(scrollPanel, purchase, purchase, false);
            if (purchase) EditorCreateHelper.CreateSpinEdit("Discount", "折扣", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, 1);
            EditorCreateHelper.CreateSpinEdit("Quantity", "数量", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, 1);
            EditorCreateHelper.CreateTextEdit("Remark", "备注", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            SetPanelHeight(scrollPanel, 0);

            GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, purchase, purchase);
            if (purchase) GridColumnHelper.CreateColumn(grv, "Discount", "折扣", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            GridColumnHelper.CreateColumn(grv, "Quantity", "数量", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false);
            if (purchase) GridColumnHelper.CreateColumn(grv, "Money", "采购金额", 80, true, UnboundColumnType.Decimal, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false);
            GridColumnHelper.CreateColumn(grv, "Remark", "备注", 300, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);

            dtSelect = dtMaster.Clone();
            grd.DataSource = dtSelect;
            baseEditDictionary["ProductBrand".ToUpper()].Focus();
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// 检验录入的一行，同ST_PurchaseDialog/ST_OverageDialog
        /// </summary>
        private bool ValidateLine()
        {
            string[] fields = { "ProductBrand", "ProductName", "ProductArticleNum", "ProductColor", "ProductSize", "Batch", "Quantity" };
            if (ValidateHelper.ValidateEditNull(fields.Select(f => baseEditDictionary[f.ToUpper()]).ToArray())) return false;
            if (stockType == StockType.Purchase)
            {
                if (!CheckPositive("PurchasePrice", "采购价格") || !CheckPositive("SellPrice", "销售价格") || !CheckPositive("Discount", "折扣")) return false;
                if (CalculateHelper.ConvertToInt(baseEditDictionary["Quantity".ToUpper()].EditValue) == 0) return Refuse("Quantity", "数量不能等于0");
            }
            else if (!CheckPositive("Quantity", "数量")) return false;
            return true;
        }

        private bool CheckPositive(string field, string caption)
        {
            if (CalculateHelper.ConventToDecimal(baseEditDictionary[field.ToUpper()].EditValue) > 0) return true;
            return Refuse(field, caption + "不能小于等于0");
        }

        private bool Refuse(string field, string message)
        {
            ShowMessageAutoHide(message, 1000);
            baseEditDictionary[field.ToUpper()].Focus();
            baseEditDictionary[field.ToUpper()].SelectAll();
            return false;
        }

        private static bool Same(object value, object cell)
        {
            if (value is decimal) return (decimal)value == CalculateHelper.ConventToDecimal(cell);
            return string.Concat(value).Trim() == string.Concat(cell);
        }

        private bool AddLine()
        {
            if (!ValidateLine()) return false;
            DataRow dr = dtSelect.NewRow();
            EditorHelper.GetPanelEditValue(dr, new Control[] { scrollPanel });
            dr[masterID] = Guid.NewGuid();
            dr["ShopID".ToUpper()] = DataManager.userModel.ShopID;
            dtSelect.Rows.Add(dr);
            baseEditDictionary["ProductArticleNum".ToUpper()].Focus();
            baseEditDictionary["ProductArticleNum".ToUpper()].SelectAll();
            return true;
        }
        #endregion

        #region 重载
        /// <summary>
        /// 增加一行
        /// </summary>
        protected override void Action_New()
        {
            AddLine();
        }

        /// <summary>
        /// 删除一行
        /// </summary>
        protected override void Action_Delete()
        {
            DataRow dr = grv.GetFocusedDataRow();
            if (dr != null) dtSelect.Rows.Remove(dr);
        }

        /// <summary>
        /// 确定：各行加入dtMaster，rows交给调用方
        /// </summary>
        protected override void Action_Yes()
        {
            // 编辑框中的一行还没增加时，先增加
            DataRow last = dtSelect.Rows.Count == 0 ? null : dtSelect.Rows[dtSelect.Rows.Count - 1];
            bool pending = last == null || baseEditDictionary.Any(p => dtSelect.Columns.Contains(p.Key) && !Same(p.Value.EditValue, last[p.Key]));
            if (pending && !AddLine()) return;
            DateTime serverDateTime = SystemDataManager.shardedInstance.GetSystemDateTime();
            rows = new DataRow[dtSelect.Rows.Count];
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow drDest = dtMaster.NewRow();
                DataHelper.CopyDataRowValue(drDest, dtSelect.Rows[i]);
                drDest["Filler".ToUpper()] = DataManager.userModel.UserName;
                drDest["FillTime".ToUpper()] = serverDateTime;
                dtMaster.Rows.Add(drDest);
                rows[i] = drDest;
            }
            this.DialogResult = DialogResult.Yes;
        }
        #endregion

        #region 事件
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                ShowLoading();
                InitBarButtonItem(new BarButtonItem[] { btnNew, btnDelete, btnYes, btnNo });
                SetBarButtonItem(btnNew, "增加", Resources.Add);
                SetBarButtonItem(btnDelete, "删除", Resources.Remove);
                InitData();
                GridHelper.InitGridView(grv, GridType.MasterReadOnly, true, EditorShowMode.Default, "", false, false);
                InitGridControl(grd);
                this.Opacity = 1;
                HideLoading();
            };

            grv.CustomUnboundColumnData += (sender, e) =>
            {
                DataRowView row = e.Row as DataRowView;
                if (row != null && e.IsGetData && e.Column.FieldName == "Money".ToUpper())
                    e.Value = Math.Round(CalculateHelper.ConventToDecimal(row["PurchasePrice".ToUpper()]) * CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]), 2);
            };
        }
        #endregion

        #region 窗体控件
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grd = new DevExpress.XtraGrid.GridControl();
            this.grv = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).BeginInit();
            this.SuspendLayout();
            this.grd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd.MainView = this.grv;
            this.grd.Name = "grd";
            this.grd.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.grv });
            this.grv.GridControl = this.grd;
            this.grv.Name = "grv";
            this.grv.OptionsView.ShowGroupPanel = false;
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(984, 90);
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.grd);
            this.Controls.Add(this.scrollPanel);
            this.Name = "ST_StockAdd";
            this.Text = "增加库存";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            this.Controls.SetChildIndex(this.grd, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
