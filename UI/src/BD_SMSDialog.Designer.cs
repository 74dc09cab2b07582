namespace UI
{
    partial class BD_SMSDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.memoContent = new DevExpress.XtraEditors.MemoEdit();
            this.labelShortMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoContent.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.btnOk.Appearance.Options.UseFont = true;
            this.btnOk.Location = new System.Drawing.Point(12, 198);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(360, 30);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            // 
            // memoContent
            // 
            this.memoContent.Location = new System.Drawing.Point(12, 12);
            this.memoContent.Name = "memoContent";
            this.memoContent.Size = new System.Drawing.Size(360, 80);
            this.memoContent.TabIndex = 0;
            // 
            // labelShortMessage
            // 
            this.labelShortMessage.Location = new System.Drawing.Point(12, 95);
            this.labelShortMessage.Name = "labelShortMessage";
            this.labelShortMessage.Size = new System.Drawing.Size(360, 100);
            this.labelShortMessage.TabIndex = 106;
            this.labelShortMessage.Text = "{店铺名称}又有惊喜啦！凭此短信{内容}。咨询电话{店铺手机}，地址{店铺地址}。";
            // 
            // BD_SMSDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 262);
            this.Controls.Add(this.labelShortMessage);
            this.Controls.Add(this.memoContent);
            this.Controls.Add(this.btnOk);
            this.Name = "BD_SMSDialog";
            this.ShowIcon = false;
            this.Text = "发送短信给这10位会员";
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.memoContent, 0);
            this.Controls.SetChildIndex(this.labelShortMessage, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoContent.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.MemoEdit memoContent;
        private System.Windows.Forms.Label labelShortMessage;
    }
}
