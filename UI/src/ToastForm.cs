/*
 * A small DevExpress WaitForm used as a toast. Its one centred label fills an auto-sizing table
 * layout, and the form is placed manually. SetCaption and SetDescription both write to that same
 * label, so whichever is called last is the text shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace UI
{
	/// <summary>
	/// 提示窗口
	/// </summary>
	public class ToastForm : DevExpress.XtraWaitForm.WaitForm
	{
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelContent;

		private System.ComponentModel.IContainer components = null;
		public ToastForm()
		{
			InitializeComponent();
		}

		#region  实现接口

		/// <summary>
		/// 设置标题
		/// </summary>
		/// <param name="caption">标题内容</param>
		public override void SetCaption(string caption)
		{
			base.SetCaption(caption);
			this.labelContent.Text = caption;
		}

		/// <summary>
		/// 设置标注
		/// </summary>
		/// <param name="description">标注内容</param>
		public override void SetDescription(string description)
		{
			base.SetDescription(description);
			this.labelContent.Text = description;
		}

		/// <summary>
		/// 执行命令
		/// </summary>
		/// <param name="cmd">命令ID</param>
		/// <param name="arg">附加参数</param>
		public override void ProcessCommand(Enum cmd, object arg)
		{
			// Commands are passed straight to the base WaitForm; this form adds no handling of its
			// own.
			base.ProcessCommand(cmd, arg);
		}

		#endregion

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
		#region designer
		/// <summary>
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelContent = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.labelContent, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 13, 0, 13);
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 67);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// labelContent
			// 
			this.labelContent.BackColor = System.Drawing.Color.Transparent;
			this.labelContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.labelContent.Location = new System.Drawing.Point(3, 13);
			this.labelContent.Name = "labelContent";
			this.labelContent.Size = new System.Drawing.Size(194, 41);
			this.labelContent.TabIndex = 2;
			this.labelContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ToastForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(200, 67);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Name = "ToastForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Form1";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
