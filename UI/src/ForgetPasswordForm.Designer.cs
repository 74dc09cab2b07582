namespace UI
{
    partial class ForgetPasswordForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.textPassword = new DevExpress.XtraEditors.ButtonEdit();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.textVerificationCode = new DevExpress.XtraEditors.ButtonEdit();
            this.textUserTel = new DevExpress.XtraEditors.ButtonEdit();
            this.textShopTel = new DevExpress.XtraEditors.ButtonEdit();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.textPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textVerificationCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textUserTel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textShopTel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textPassword
            // 
            this.textPassword.EnterMoveNextControl = true;
            this.textPassword.Location = new System.Drawing.Point(22, 132);
            this.textPassword.Name = "textPassword";
            this.textPassword.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textPassword.Properties.Appearance.Options.UseFont = true;
            this.textPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.textPassword.Size = new System.Drawing.Size(300, 28);
            this.textPassword.TabIndex = 3;
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // btnOK
            // 
            this.btnOK.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.btnOK.Appearance.Options.UseFont = true;
            this.btnOK.Location = new System.Drawing.Point(22, 166);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(300, 30);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            // 
            // textVerificationCode
            // 
            this.textVerificationCode.EditValue = "";
            this.textVerificationCode.EnterMoveNextControl = true;
            this.textVerificationCode.Location = new System.Drawing.Point(22, 98);
            this.textVerificationCode.Name = "textVerificationCode";
            this.textVerificationCode.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textVerificationCode.Properties.Appearance.Options.UseFont = true;
            serializableAppearanceObject1.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject1.Options.UseFont = true;
            serializableAppearanceObject1.Options.UseForeColor = true;
            serializableAppearanceObject2.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject2.Options.UseFont = true;
            serializableAppearanceObject2.Options.UseForeColor = true;
            serializableAppearanceObject3.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject3.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject3.Options.UseFont = true;
            serializableAppearanceObject3.Options.UseForeColor = true;
            serializableAppearanceObject4.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject4.Options.UseFont = true;
            serializableAppearanceObject4.Options.UseForeColor = true;
            this.textVerificationCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "获取验证码", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleRight, null, "", new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.textVerificationCode.Size = new System.Drawing.Size(300, 28);
            this.textVerificationCode.TabIndex = 2;
            // 
            // textUserTel
            // 
            this.textUserTel.EnterMoveNextControl = true;
            this.textUserTel.Location = new System.Drawing.Point(22, 64);
            this.textUserTel.Name = "textUserTel";
            this.textUserTel.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textUserTel.Properties.Appearance.Options.UseFont = true;
            this.textUserTel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.textUserTel.Size = new System.Drawing.Size(300, 28);
            this.textUserTel.TabIndex = 1;
            // 
            // textShopTel
            // 
            this.textShopTel.EditValue = "";
            this.textShopTel.EnterMoveNextControl = true;
            this.textShopTel.Location = new System.Drawing.Point(22, 30);
            this.textShopTel.Name = "textShopTel";
            this.textShopTel.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textShopTel.Properties.Appearance.Options.UseFont = true;
            this.textShopTel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.textShopTel.Size = new System.Drawing.Size(300, 28);
            this.textShopTel.TabIndex = 0;
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            // 
            // ForgetPasswordForm
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 232);
            this.Controls.Add(this.textShopTel);
            this.Controls.Add(this.textUserTel);
            this.Controls.Add(this.textVerificationCode);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.textPassword);
            this.DoubleBuffered = true;
            this.Name = "ForgetPasswordForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "重置密码";
            ((System.ComponentModel.ISupportInitialize)(this.textPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textVerificationCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textUserTel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textShopTel.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ButtonEdit textPassword;
        public DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.ButtonEdit textVerificationCode;
        private DevExpress.XtraEditors.ButtonEdit textUserTel;
        private DevExpress.XtraEditors.ButtonEdit textShopTel;
        private System.Windows.Forms.Timer timer;
    }
}
