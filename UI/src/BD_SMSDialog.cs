/*
 * Dialog that writes a marketing text message for the member rows in rows, previews it in a fixed
 * template with the shop's name, phone and address, and sends it on OK. Load and EditValueChanging
 * keep the preview label up to date. OKClick checks the text, checks the shop's stored message
 * balance against the recipient count, sends the message and then takes one unit off per
 * recipient. Callers must set rows before showing the dialog, because Load and OKClick both read
 * its length.
 */
using System;
using System.Windows.Forms;
using DBUtility;
using Utility;
using System.Data;

namespace UI
{
    /// <summary>
    /// 短信营销
    /// </summary>
    public partial class BD_SMSDialog : BaseForm1
    {
        /// <summary>
        /// These are the recipient rows, and each must have a TEL column. Their count is used both
        /// in the window title and as the balance charged.
        /// </summary>
        public System.Data.DataRow[] rows;
        public BD_SMSDialog()
        {
            InitializeComponent();
            RegisterEvent();
        }

        private void OKClick()
        {
            // Checks run on the trimmed text, so input of only whitespace counts as empty and the
            // 50-character limit applies after trimming.
            string content = this.memoContent.Text.Trim();
            if (string.IsNullOrEmpty(content))
            {
                this.ShowMessageAutoHide("内容不能为空", 1000);
                this.memoContent.Focus();
                return;
            }
            if (content.Length > 50)
            {
                this.ShowMessageAutoHide("短信内容不能超过50个字", 1000);
                this.memoContent.Focus();
                return;
            }
            int shortMessage = 0;
            DataTable shopDT = DataManager.sharedInstance.GetShopByID(DataManager.shopModel.ShopID);
            if (shopDT.Rows.Count > 0)
                shortMessage = CalculateHelper.ConvertToInt(shopDT.Rows[0]["ShortMessage".ToUpper()]);
            else
            {
                this.ShowMessageAutoHide(string.Format("店铺不存在"), 1000);
                return;
            }
            // The check is strictly less-than: a balance of 10 with 12 rows is refused, but with
            // 10 rows it passes.
            if (shortMessage < rows.Length)
            {
                this.ShowMessageAutoHide(string.Format("短信余额不足，请联系客服充值"), 1000);
                return;
            }
            string phones = "";
            // Three rows with numbers a, b and c give "a,b,c,", and the last comma is then cut to
            // leave "a,b,c". With no rows the string stays empty.
            foreach (DataRow row in rows)
                phones += string.Format("{0},", row["Tel".ToUpper()]);
            if (phones.Length > 0)
                phones = phones.Substring(0, phones.Length - 1);
            var result = SMSHelper.SendSMSAdvertisement(DataManager.shopModel.ShopName, content, DataManager.shopModel.Tel, DataManager.shopModel.Address, phones);
            if (result.Item1)
                MessageBoxHelper.ShowInformation(string.Format("{0}。请联系客服。", result.Item2), "消息");
            else
            {
                #region 更新短信数量
                // Takes one unit per recipient off the freshly read shop row, so a balance of 10
                // with 3 rows becomes 7, then saves that table. This only runs when Item1 is
                // false.
                shopDT.Rows[0]["ShortMessage".ToUpper()] = CalculateHelper.ConvertToInt(shopDT.Rows[0]["ShortMessage".ToUpper()]) - rows.Length;
                DataHelper.UpdateDataTable(new DataTable[] { shopDT });
                #endregion
            }
            // This is reached after either send outcome, so the dialog closes with Yes even when
            // the message box was shown.
            DialogResult = System.Windows.Forms.DialogResult.Yes;
        }

        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                this.Text = string.Format("发送短信给这{0}位会员", this.rows.Length);
                this.labelShortMessage.Text = 
                    string.Format("{0}又有惊喜啦！凭此短信{1}。咨询电话{2}，地址{3}。"
                        , DataManager.shopModel.ShopName
                        , "{内容}"
                        , DataManager.shopModel.Tel
                        , DataManager.shopModel.Address);
                this.buttonBar.Visible = false;
            };
            this.memoContent.EditValueChanging += (sender, e) =>
            {
                // The preview shows the {内容} placeholder while the memo is empty, and otherwise
                // the untrimmed memo text.
                if (string.IsNullOrEmpty(this.memoContent.Text))
                    this.labelShortMessage.Text =
                        string.Format("{0}又有惊喜啦！凭此短信{1}。咨询电话{2}，地址{3}。"
                            , DataManager.shopModel.ShopName
                            , "{内容}"
                            , DataManager.shopModel.Tel
                            , DataManager.shopModel.Address);
                else
                    this.labelShortMessage.Text =
                        string.Format("{0}又有惊喜啦！凭此短信{1}。咨询电话{2}，地址{3}。"
                            , DataManager.shopModel.ShopName
                            , this.memoContent.Text
                            , DataManager.shopModel.Tel
                            , DataManager.shopModel.Address);
            };
            this.btnOk.Click += (sender, e) => OKClick();
        }
    }
}
