/*
 * Edit dialog for one shortage record: on Load it creates product, quantity, remark and filler
 * editors, fills them and shows the form. Before acceptance it checks that the required fields are
 * filled and that the quantity is positive. InitData has to run before read-only state and values
 * are applied, because those steps act on the editors it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DBUtility;
using Utility;

namespace UI
{
    public class ST_ShortageDialog : BaseForm2
    {
        private DevExpress.XtraEditors.XtraScrollableControl scrollPanel;

        private System.ComponentModel.IContainer components = null;

        public ST_ShortageDialog()
        {
            this.InitializeComponent();

            this.RegisterEvent();
        }

        /// <summary>
        /// The editors are laid out in call order, each placed by the next GetSizeLocation result.
        /// </summary>
        private void InitData()
        {
            CreateProductEigenvalueEdits(this.scrollPanel, false, false, false);
            EditorCreateHelper.CreateSpinEdit("Quantity", "数量", this.GetSizeLocation(1, 1, false), this.scrollPanel, this.baseEditDictionary, false);
            // Remark takes columnCount - 1 columns and a height of two rows.
            EditorCreateHelper.CreateMemoEdit("Remark", "备注", this.GetSizeLocation(this.columnCount - 1, 2, false), this.scrollPanel, this.baseEditDictionary, false);
            // Filler and FillTime pass true as the last argument, unlike Quantity and Remark.
            EditorCreateHelper.CreateTextEdit("Filler", "填写人", this.GetSizeLocation(1, 1, false), this.scrollPanel, this.baseEditDictionary, true);
            EditorCreateHelper.CreateDateEdit("FillTime", "填写时间", this.GetSizeLocation(1, 1, false), this.scrollPanel, this.baseEditDictionary, true, "yyyy-MM-dd");

            this.SetFormSize(this);
        }

        protected override bool ValidateControlValue()
        {
            // Any empty required editor ends validation here with false, and the quantity is not
            // checked.
            if (ValidateHelper.ValidateEditNull(new DevExpress.XtraEditors.BaseEdit[] { this.baseEditDictionary["ProductBrand".ToUpper()],
                this.baseEditDictionary["ProductName".ToUpper()],
                this.baseEditDictionary["ProductArticleNum".ToUpper()],
                this.baseEditDictionary["ProductColor".ToUpper()],
                this.baseEditDictionary["ProductSize".ToUpper()],
                this.baseEditDictionary["Batch".ToUpper()],
                this.baseEditDictionary["Quantity".ToUpper()]}))
                return false;

            // A quantity such as -2 or 0 is rejected: a message shows for one second and the field
            // is focused with its text selected.
            if (CalculateHelper.ConvertToInt(this.baseEditDictionary["Quantity".ToUpper()].EditValue) <= 0)
            {
                this.ShowMessageAutoHide(string.Format("数量不能小于等于0"), 1000);
                this.baseEditDictionary["Quantity".ToUpper()].Focus();
                this.baseEditDictionary["Quantity".ToUpper()].SelectAll();
                return false;
            }

            // The base validation runs only after both local checks have passed.
            return base.ValidateControlValue();
        }

        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                this.ShowLoading();
                this.InitBarButtonItem(new DevExpress.XtraBars.BarButtonItem[] { this.btnYes, this.btnNo });
                this.InitData();
                this.InitPanels(new Control[] { this.scrollPanel });
                this.SetControlReadOnly();
                // Values are filled after the editors exist and their read-only state is set.
                this.SetControlValue();
                // Opacity goes to 1 only once the form is fully built and filled.
                this.Opacity = 1;
                this.HideLoading();
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The scroll panel docks to fill the whole dialog.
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
            // ST_ShortageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(968, 723);
            this.Controls.Add(this.scrollPanel);
            this.Name = "ST_ShortageDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
