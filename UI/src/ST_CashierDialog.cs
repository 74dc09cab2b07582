/*
 * A checkout dialog. The caller sets payable before showing it. On load the editors are created
 * and seeded with that amount, then wired so that paid minus payable gives the change and a valid
 * mobile number looks up the member. The looked-up table stays in dtMember and the print choice in
 * checkPrint for the caller to read.
 */
using System.Data;
using Utility;
using DBUtility;
using DevExpress.XtraEditors;

namespace UI
{
    /// <summary>
    /// 收银：应收、实收、找零，会员手机取会员，是否打印小票
    /// </summary>
    public class ST_CashierDialog : BaseForm2
    {
        private XtraScrollableControl scrollPanel;
        public CheckEdit checkPrint;

        public decimal payable;
        public DataTable dtMember;

        public ST_CashierDialog()
        {
            InitializeComponent();
            RegisterEvent();
        }

        #region 初始化
        private void InitData()
        {
            EditorCreateHelper.CreateSpinEdit("Payable", "应收", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true, 0);
            EditorCreateHelper.CreateSpinEdit("Paid", "实收", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, 0);
            EditorCreateHelper.CreateSpinEdit("Change", "找零", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true, 0);
            EditorCreateHelper.CreateTextEdit("Tel", "会员手机", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("MemberName", "会员", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true);
            EditorCreateHelper.CreateSpinEdit("Score", "积分", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true, 0);
            SetFormSize(this);

            baseEditDictionary["Payable".ToUpper()].EditValue = payable;
            // Paid is seeded before its change handler is attached, so Change is not computed for
            // this initial value.
            baseEditDictionary["Paid".ToUpper()].EditValue = payable;
            baseEditDictionary["Paid".ToUpper()].EditValueChanged += (sender, e) =>
                baseEditDictionary["Change".ToUpper()].EditValue = CalculateHelper.ConventToDecimal(baseEditDictionary["Paid".ToUpper()].EditValue) - payable;
            baseEditDictionary["Tel".ToUpper()].EditValueChanged += (sender, e) =>
            {
                // The lookup runs only once the trimmed text matches a mobile-number pattern, not
                // on each keystroke of a partial number.
                if (RegexHelper.IsMobilePhone((baseEditDictionary["Tel".ToUpper()].EditValue + "").Trim())) FindMember();
            };
            baseEditDictionary["Paid".ToUpper()].Focus();
            baseEditDictionary["Paid".ToUpper()].SelectAll();
        }
        #endregion

        /// <summary>
        /// 按手机取会员，显示姓名和积分
        /// </summary>
        private void FindMember()
        {
            string tel = (baseEditDictionary["Tel".ToUpper()].EditValue + "").Trim();
            dtMember = DataManager.sharedInstance.GetMemberByTel(tel);
            bool found = dtMember.Rows.Count > 0;
            // With no match the name is blanked and the score reset to 0, so details from an
            // earlier number do not linger.
            baseEditDictionary["MemberName".ToUpper()].EditValue = found ? dtMember.Rows[0]["MemberName".ToUpper()] : "";
            baseEditDictionary["Score".ToUpper()].EditValue = found ? dtMember.Rows[0]["Score".ToUpper()] : 0;
        }

        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(this.btnYes, this.btnNo);
                InitData();
                // The form becomes fully opaque only after the editors are built and filled.
                this.Opacity = 1;
            };
        }

        #region 窗体控件
        private void InitializeComponent()
        {
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            this.checkPrint = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(600, 100);
            this.checkPrint.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkPrint.Name = "checkPrint";
            this.checkPrint.Text = "打印小票";
            this.checkPrint.Checked = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 160);
            this.Controls.Add(this.scrollPanel);
            this.Controls.Add(this.checkPrint);
            this.Name = "ST_CashierDialog";
            this.Text = "收银";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Controls.SetChildIndex(this.checkPrint, 0);
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
