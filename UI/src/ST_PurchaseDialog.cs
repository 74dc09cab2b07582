/*
 * A dialog for entering or editing one purchase record. Load builds the product editors and the
 * discount, quantity, remark, filler and time editors in a scroll panel. It then runs InitPanels,
 * SetControlReadOnly and SetControlValue in that order, and only then makes the form fully opaque
 * and hides the loading indicator. ValidateControlValue checks the required product fields,
 * positive prices and discount, and a non-zero quantity, and only then defers to the base check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DBUtility;
using Utility;
using UI.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;

namespace UI
{
    /// <summary>
    /// 进销存采购
    /// </summary>
    public class ST_PurchaseDialog : BaseForm2
    {
        private XtraScrollableControl scrollPanel;

        #region 构造
        private System.ComponentModel.IContainer components = null;

        public ST_PurchaseDialog()
        {
            InitializeComponent();
            RegisterEvent();
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitData()
        {
            // Besides the product fields, ValidateControlValue reads PurchasePrice and SellPrice
            // from baseEditDictionary. InitData does not create those by name, so they depend on
            // this call.
            CreateProductEigenvalueEdits(scrollPanel, true, true, false);
            
            // Discount and Quantity both start at 1, which passes the checks in
            // ValidateControlValue without any edit.
            EditorCreateHelper.CreateSpinEdit("Discount", "折扣", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, 1);
            EditorCreateHelper.CreateSpinEdit("Quantity", "数量", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, 1);
            EditorCreateHelper.CreateMemoEdit("Remark", "备注", GetSizeLocation(columnCount - 1, 2, false), scrollPanel, baseEditDictionary, false);
            // Filler and FillTime are created read-only (true), so they only display values.
            EditorCreateHelper.CreateTextEdit("Filler", "填写人", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true, CharacterCasing.Normal);
            EditorCreateHelper.CreateDateEdit("FillTime", "填写时间", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true, "yyyy-MM-dd");

            SetFormSize(this);
        }
        #endregion

        #region 重载检验
        /// <summary>
        /// 重载检验控件值 不通过返回false
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateControlValue()
        {
            // If any of the six product and batch fields is empty, validation stops here and
            // returns false.
            if (ValidateHelper.ValidateEditNull(baseEditDictionary["ProductBrand".ToUpper()], baseEditDictionary["ProductName".ToUpper()], baseEditDictionary["ProductArticleNum".ToUpper()],
                                                baseEditDictionary["ProductColor".ToUpper()], baseEditDictionary["ProductSize".ToUpper()], baseEditDictionary["Batch".ToUpper()]
                                                )) return false;

            // Each failed check shows a short message, then focuses and selects the offending
            // editor so the user can retype it. Only the first failing field is reported.
            if (CalculateHelper.ConventToDecimal(baseEditDictionary["PurchasePrice".ToUpper()].EditValue) <= 0)
            {
                ShowMessageAutoHide(string.Format("采购价格不能小于等于0"), 1000);
                baseEditDictionary["PurchasePrice".ToUpper()].Focus();
                baseEditDictionary["PurchasePrice".ToUpper()].SelectAll();
                return false;
            }
            if (CalculateHelper.ConventToDecimal(baseEditDictionary["SellPrice".ToUpper()].EditValue) <= 0)
            {
                ShowMessageAutoHide(string.Format("销售价格不能小于等于0"), 1000);
                baseEditDictionary["SellPrice".ToUpper()].Focus();
                baseEditDictionary["SellPrice".ToUpper()].SelectAll();
                return false;
            }
            if (CalculateHelper.ConventToDecimal(baseEditDictionary["Discount".ToUpper()].EditValue) <= 0)
            {
                ShowMessageAutoHide(string.Format("折扣不能小于等于0"), 1000);
                baseEditDictionary["Discount".ToUpper()].Focus();
                baseEditDictionary["Discount".ToUpper()].SelectAll();
                return false;
            }
            // Only zero is refused, so a negative quantity passes this check.
            if (CalculateHelper.ConvertToInt(baseEditDictionary["Quantity".ToUpper()].EditValue) == 0)
            {
                ShowMessageAutoHide(string.Format("数量不能等于0"), 1000);
                baseEditDictionary["Quantity".ToUpper()].Focus();
                baseEditDictionary["Quantity".ToUpper()].SelectAll();
                return false;
            }
            return base.ValidateControlValue();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                ShowLoading();
                InitBarButtonItem(new BarButtonItem[] { btnYes, btnNo });

                InitData();
                InitPanels(new Control[] { scrollPanel });
                SetControlReadOnly();
                // SetControlValue runs after InitData and InitPanels, so the editors it fills
                // already exist.
                SetControlValue();

                // The form becomes fully opaque only after every setup step above has run.
                this.Opacity = 1;
                HideLoading();
            };
        }
        #endregion

        #region 窗体控件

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
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollPanel.Location = new System.Drawing.Point(0, 0);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(968, 700);
            this.scrollPanel.TabIndex = 100;
            // 
            // ST_PurchaseDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(968, 723);
            this.Controls.Add(this.scrollPanel);
            this.Name = "ST_PurchaseDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
