/*
 * Monthly variant of the sales report: it only sets formartLength to 7, so the inherited form
 * shows a 月份 caption with a yyyy-MM date format and widens the queried range to whole months.
 */
using System.ComponentModel;
using System.Drawing;
using System.Transactions;
using System.Windows.Forms;
using DBUtility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Editors;
using Utility;
using UI.Properties;


namespace UI
{
    /// <summary>
    /// 销售月报表
    /// </summary>
    public class AC_SellMonth : AC_SellReprot
    {

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public AC_SellMonth()
        {
            // The base constructor has already run by now, but the base reads formartLength only
            // in its Load handler, so this value still takes effect.
            this.formartLength = 7;
            InitializeComponent();
        }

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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FR_Fault2";
        }

        #endregion
    }
}
