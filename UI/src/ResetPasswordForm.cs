/*
 * Lets the current clerk change their password through three masked edits built by
 * CreatePasswordEdit. BtnOKClick runs on the OK button or on Enter in the confirm box. It checks
 * the entries in order, stops at the first failure and marks that edit through SetError. On
 * success it writes the new password through DataManager, updates the in-memory user model and
 * sets DialogResult.Yes.
 */
using System;
using System.Windows.Forms;
using DBUtility;
using Utility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace UI
{
    /// <summary>
    /// 重置密码：当前店员的新密码即下次登录和登录码用的密码
    /// </summary>
    public class ResetPasswordForm : XtraForm
    {
        private ButtonEdit textOldPassword;
        private ButtonEdit textPassword;
        private ButtonEdit textPassword2;
        private SimpleButton btnOK;
        public DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private System.ComponentModel.IContainer components = null;

        public ResetPasswordForm()
        {
            InitializeComponent();
            Load += delegate
            {
                EditorHelper.SetButtonEditCaption(textOldPassword, "原密码：");
                EditorHelper.SetButtonEditCaption(textPassword, "新密码：");
                EditorHelper.SetButtonEditCaption(textPassword2, "确认密码：");
            };
            textPassword2.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    BtnOKClick();
            };
            btnOK.Click += delegate { BtnOKClick(); };
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        void BtnOKClick()
        {
            var oldPassword = ValidateHelper.ValidateEditNullError(dxErrorProvider, textOldPassword);
            if (String.IsNullOrEmpty(oldPassword)) return;
            // The old password is compared with the copy held in the logged-in user model.
            if (oldPassword != DataManager.userModel.PassWord)
            {
                SetError(textOldPassword, "原密码不正确");
                return;
            }
            var password = ValidateHelper.ValidateEditNullError(dxErrorProvider, textPassword);
            if (String.IsNullOrEmpty(password)) return;
            if (password.Length < 6)
            {
                SetError(textPassword, "请输入6位或6位以上的密码");
                return;
            }
            if (textPassword2.Text.Trim() != password)
            {
                SetError(textPassword2, "两次输入的密码不一致");
                return;
            }
            DataManager.sharedInstance.UpdateUserPassWord(DataManager.userModel.UserID, password);
            // Updating the cached model keeps later checks in this session, such as the
            // old-password test above, in step with the stored password.
            DataManager.userModel.PassWord = password;
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// Shows the message beside the edit and selects its text so the user can retype at once;
        /// typing clears it again through the EditValueChanging handler set in CreatePasswordEdit.
        /// </summary>
        void SetError(ButtonEdit edit, string error)
        {
            dxErrorProvider.SetError(edit, error);
            edit.Focus();
            edit.SelectAll();
        }

        #region 窗体控件

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 密码框：[0]标题 [1]清空
        /// </summary>
        private ButtonEdit CreatePasswordEdit(int top)
        {
            ButtonEdit edit = new ButtonEdit();
            edit.EnterMoveNextControl = true;
            edit.Location = new System.Drawing.Point(22, top);
            edit.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            edit.Properties.Appearance.Options.UseFont = true;
            edit.Properties.PasswordChar = '*';
            edit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(),
            new EditorButton(ButtonPredefines.Delete)});
            edit.Properties.Buttons[1].Click += delegate { edit.Text = ""; };
            // Any change in any of the three boxes clears every error on the form, not just this
            // box's.
            edit.EditValueChanging += (sender, e) => dxErrorProvider.ClearErrors();
            edit.Size = new System.Drawing.Size(300, 28);
            // Tab order follows vertical position: tops 30, 64 and 98 give 0, 1 and 2, ahead of
            // the OK button at 3.
            edit.TabIndex = top / 34;
            this.Controls.Add(edit);
            return edit;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            this.dxErrorProvider.ContainerControl = this;
            this.textOldPassword = CreatePasswordEdit(30);
            this.textPassword = CreatePasswordEdit(64);
            this.textPassword2 = CreatePasswordEdit(98);
            // 
            // btnOK
            // 
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.btnOK.Appearance.Options.UseFont = true;
            this.btnOK.Location = new System.Drawing.Point(22, 132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(300, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.Controls.Add(this.btnOK);
            // 
            // ResetPasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 196);
            this.Name = "ResetPasswordForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "重置密码";
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
