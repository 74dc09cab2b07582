/*
 * Drives a password-reset dialog. On Load the editors get captions, are prefilled from the public
 * shopTel and userTel fields and are wired to their handlers. Requesting a code checks the clerk
 * phone's format and that a user has it, then sends an SMS code while a one-second timer counts
 * the request button down from 60. Confirming re-validates all four inputs in tab order, compares
 * the typed code with the stored one and checks that the clerk phone is the one the code went to.
 * It then updates that user's password and sets DialogResult.Yes.
 */
using System;
using System.Windows.Forms;
using Utility;
using DBUtility;

namespace UI
{
    public partial class ForgetPasswordForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Read on Load to prefill the shop phone editor and overwritten with the validated entry
        /// on confirm, so a caller can set it before showing the form and read it afterwards.
        /// </summary>
        public string shopTel;
        public string userTel;
        /// <summary>
        /// Seconds left before another code can be requested; 0 when no countdown runs.
        /// </summary>
        int smsSec = 0;
        /// <summary>
        /// Set by a send and cleared when the send reports failure; confirm requires the typed code
        /// to equal this value.
        /// </summary>
        string verificationCode;//验证码
        /// <summary>
        /// Set and cleared together with verificationCode; confirm requires the clerk phone to
        /// equal it.
        /// </summary>
        string registerTel;//注册时的手机号

        public ForgetPasswordForm()
        {
            InitializeComponent();
            // Wiring waits for Load, so values placed in shopTel and userTel after construction
            // still reach the editors.
            RegisterEvent();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        void InitControls()
        {
            // A null or empty field leaves the editor as the designer set it.
            if (!String.IsNullOrEmpty(shopTel))
                textShopTel.Text = shopTel;
            if (!String.IsNullOrEmpty(userTel))
                textUserTel.Text = userTel;
            EditorHelper.SetButtonEditCaption(textShopTel, "店铺手机：");
            EditorHelper.SetButtonEditCaption(textUserTel, "店员手机：");
            EditorHelper.SetButtonEditCaption(textVerificationCode, "验证码：");
            EditorHelper.SetButtonEditCaption(textPassword, "新密码：");
            // Buttons[1] is the Delete button each editor got in the designer; it clears only its
            // own text.
            textShopTel.Properties.Buttons[1].Click += delegate
            {
                textShopTel.Text = "";
            };
            textUserTel.Properties.Buttons[1].Click += delegate
            {
                textUserTel.Text = "";
            };
            textVerificationCode.Properties.Buttons[1].Click += delegate
            {
                textVerificationCode.Text = "";
            };
            textPassword.Properties.Buttons[1].Click += delegate
            {
                textPassword.Text = "";
            };
            // Any edit to any field removes every shown error, so an old message does not outlive
            // the input it was about.
            textShopTel.EditValueChanging += (object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) =>
            {
                dxErrorProvider.ClearErrors();
            };
            textUserTel.EditValueChanging += (object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) =>
            {
                dxErrorProvider.ClearErrors();
            };
            textVerificationCode.EditValueChanging += (object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) =>
            {
                dxErrorProvider.ClearErrors();
            };
            textPassword.EditValueChanging += (object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) =>
            {
                dxErrorProvider.ClearErrors();
            };
            // Enter in the last field submits, the same as the OK button.
            textPassword.KeyDown += (object sender, KeyEventArgs e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    BtnOKClick();
            };
            btnOK.Click += delegate
            {
                BtnOKClick();
            };
            //倒计时
            timer.Tick += delegate
            {
                // With the designer's 1000 ms interval the caption shows 59 down to 1, and the
                // tick that reaches 0 restores the button about 60 seconds after the request.
                if (--smsSec > 0)
                    textVerificationCode.Properties.Buttons[2].Caption = "" + smsSec;
                else
                    StopTimer();
            };
            //获取短信验证码
            textVerificationCode.Properties.Buttons[2].Click += delegate
            {
                // Buttons[2] is the captioned glyph button, which StartTimer disables so it can't
                // be pressed again mid-countdown. The phone is checked for presence, format and an
                // existing user before any SMS is sent, and each rejection marks and selects
                // textUserTel.
                userTel = ValidateHelper.ValidateEditNullError(dxErrorProvider, textUserTel);
                if (String.IsNullOrEmpty(userTel)) return;
                if (!RegexHelper.IsMobilePhone(userTel))
                {
                    dxErrorProvider.SetError(textUserTel, "请输入正确的手机号");
                    textUserTel.Focus();
                    textUserTel.SelectAll();
                    return;
                }
                var dtUser = DataManager.sharedInstance.GetUserByTel(userTel);
                if (dtUser.Rows.Count == 0)
                {
                    dxErrorProvider.SetError(textUserTel, "手机不存在");
                    textUserTel.Focus();
                    textUserTel.SelectAll();
                    return;
                }
                // Focus moves to the code box so the received code can be typed at once.
                SendSMSVerificationCode(userTel);
                textVerificationCode.Focus();
                textVerificationCode.SelectAll();
            };
        }

        /// <summary>
        /// 发送手机验证码
        /// </summary>
        void SendSMSVerificationCode(string tel)
        {
            // The countdown starts before the send, so the button is already disabled while the
            // call runs.
            StartTimer();
            var res = SMSHelper.SendSMSVerificationCode(tel);
            verificationCode = res.Item1;
            registerTel = tel;
            // A true second item undoes the send: timer stopped, stored code and phone cleared,
            // and the third item shown with a request to contact support.
            if (res.Item2)
            {
                StopTimer();
                verificationCode = null;
                registerTel = null;
                MessageBoxHelper.ShowInformation(String.Format("{0}。请联系客服。", res.Item3), "消息");
            }
        }

        /// <summary>
        /// 开始计时
        /// </summary>
        void StartTimer()
        {
            // Caption and smsSec must agree, since the tick handler decrements smsSec and writes
            // it into the caption.
            smsSec = 60;
            textVerificationCode.Properties.Buttons[2].Caption = "60";
            textVerificationCode.Properties.Buttons[2].Enabled = false;
            timer.Enabled = true;
        }

        /// <summary>
        /// 结束计时
        /// </summary>
        void StopTimer()
        {
            // Reached both from the tick that counts down to 0 and from a failed send in
            // mid-countdown.
            smsSec = 0;
            textVerificationCode.Properties.Buttons[2].Caption = "获取验证码";
            textVerificationCode.Properties.Buttons[2].Enabled = true;
            timer.Enabled = false;
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        void BtnOKClick()
        {
            // Checks run in tab order and stop at the first failure, which is marked on its editor
            // and focused; nothing is written until all pass.
            shopTel = ValidateHelper.ValidateEditNullError(dxErrorProvider, textShopTel);
            if (String.IsNullOrEmpty(shopTel)) return;
            if (!RegexHelper.IsMobilePhone(shopTel))
            {
                dxErrorProvider.SetError(textShopTel, "请输入正确的手机号");
                textShopTel.Focus();
                textShopTel.SelectAll();
                return;
            }
            userTel = ValidateHelper.ValidateEditNullError(dxErrorProvider, textUserTel);
            if (String.IsNullOrEmpty(userTel)) return;
            if (!RegexHelper.IsMobilePhone(userTel))
            {
                dxErrorProvider.SetError(textUserTel, "请输入正确的手机号");
                textUserTel.Focus();
                textUserTel.SelectAll();
                return;
            }
            var verifyCode = ValidateHelper.ValidateEditNullError(dxErrorProvider, textVerificationCode);
            if (String.IsNullOrEmpty(verifyCode)) return;
            // Before any successful send verificationCode is null, so no typed code can match it
            // below.
            if (verifyCode.Length != 6)
            {
                dxErrorProvider.SetError(textVerificationCode, "请输入6位验证码");
                textVerificationCode.Focus();
                textVerificationCode.SelectAll();
                return;
            }
            if (verificationCode != verifyCode)
            {
                dxErrorProvider.SetError(textVerificationCode, "验证码不正确");
                textVerificationCode.Focus();
                textVerificationCode.SelectAll();
                return;
            }
            var password = ValidateHelper.ValidateEditNullError(dxErrorProvider, textPassword);
            if (String.IsNullOrEmpty(password)) return;
            // Six or more characters pass; "abc123" is accepted, "abc12" is rejected.
            if (password.Length < 6)
            {
                dxErrorProvider.SetError(textPassword, "请输入6位或6位以上的密码");
                textPassword.Focus();
                textPassword.SelectAll();
                return;
            }
            //获取店铺
            var dtShop = DataManager.sharedInstance.GetShopByTel(shopTel);
            // The shop is found by its phone and the user is then looked up within that shop, so a
            // clerk phone registered under another shop fails.
            if (dtShop.Rows.Count == 0)
            {
                dxErrorProvider.SetError(textShopTel, "手机不存在");
                textShopTel.Focus();
                textShopTel.SelectAll();
                return;
            }
            //获取用户
            var dtUser = DataManager.sharedInstance.GetUserByShopIDAndTel(dtShop.Rows[0]["ShopID".ToUpper()] + "", userTel);
            if (dtUser.Rows.Count == 0)
            {
                dxErrorProvider.SetError(textUserTel, "手机不存在");
                textUserTel.Focus();
                textUserTel.SelectAll();
                return;
            }
            // The code only proves access to registerTel, so changing the clerk phone after
            // requesting a code is rejected.
            if (userTel != registerTel)
            {
                dxErrorProvider.SetError(textUserTel, "店员手机与获取验证手机不一致");
                textUserTel.Focus();
                textUserTel.SelectAll();
                return;
            }
            // Only the first matching user row is updated; setting DialogResult afterwards closes
            // a modally shown form with Yes.
            DataManager.sharedInstance.UpdateUserPassWord(dtUser.Rows[0]["UserID".ToUpper()] + "", password);
            DialogResult = DialogResult.Yes;
        }

        void RegisterEvent()
        {
            Load += delegate
            {
                InitControls();
            };
        }
    }
}
