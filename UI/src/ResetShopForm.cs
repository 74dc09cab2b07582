/*
 * Edits the current shop's record in a form built at load time. The Load handler fetches the shop
 * table by the session's shop ID, takes its first row as the master row, creates the editors and
 * fills them. Action_Yes runs the base handler first and goes on only if that left
 * DialogResult.Yes. It then saves the table and replaces the cached shop model; on an exception it
 * rolls the table back, keeps the form open and shows the error briefly.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Utility;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace UI
{
    /// <summary>
    /// 店铺：店铺手机（登录用）和短信余额只显示
    /// </summary>
    public class ResetShopForm : BaseForm2
    {
        private XtraScrollableControl scrollPanel;
        private DataTable dtShop;

        #region 构造
        public ResetShopForm()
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
            EditorCreateHelper.CreateTextEdit("ShopName", "店铺名称", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("Tel", "店铺手机", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true);
            EditorCreateHelper.CreateTextEdit("ShortMessage", "短信余额", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, true);
            EditorCreateHelper.CreateTextEdit("WeChat", "微信", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("TaoBao", "淘宝", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("Longitude", "经纬度", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("ShopPic", "图片", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("Address", "地址", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateMemoEdit("Remark", "备注", GetSizeLocation(columnCount - 1, 2, false), scrollPanel, baseEditDictionary, false);

            SetFormSize(this);
        }
        #endregion

        #region 重载确定
        /// <summary>
        /// 保存店铺并刷新当前店铺（短信、小票、登录码读取）
        /// </summary>
        protected override void Action_Yes()
        {
            base.Action_Yes();
            if (DialogResult != DialogResult.Yes) return;
            try
            {
                // Saving comes before the model refresh, so the cached shop model changes only
                // once the database update has succeeded.
                DataHelper.UpdateDataTable(dtShop);
                DataManager.shopModel = ShopModel.ConvertDataRowToModel(masterRow);
            }
            catch (Exception ex)
            {
                // RejectChanges undoes the edits held in the table, and DialogResult.None keeps
                // the form open; the message hides after 1000 ms.
                dtShop.RejectChanges();
                DialogResult = DialogResult.None;
                ShowMessageAutoHide(ex.Message, 1000);
            }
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
                InitBarButtonItem(new BarButtonItem[] { btnYes, btnNo });
                dtShop = DataManager.sharedInstance.GetShopByID(DataManager.shopModel.ShopID);
                // The shop lookup must return at least one row; the first one becomes the master
                // row that the editors read and write.
                masterRow = dtShop.Rows[0];

                InitData();
                // The editors must exist before the panels are initialised and the master row's
                // values are loaded into them.
                InitPanels(new Control[] { scrollPanel });
                SetControlValue();
            };
        }
        #endregion

        #region 窗体控件

        private void InitializeComponent()
        {
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.TabIndex = 100;
            // 
            // ResetShopForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(968, 400);
            this.Controls.Add(this.scrollPanel);
            this.Name = "ResetShopForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "店铺";
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
