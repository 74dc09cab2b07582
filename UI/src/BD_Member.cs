/*
 * Member list form built on BD_Person, with MemberName as the name column, so new rows start with
 * Score 0. It adds WeChat, score and remark columns and allows editing only of name, phone, WeChat
 * and remark. The submit button is renamed so that it opens a text-message dialog for the selected
 * members.
 */
using System.Data;
using DBUtility;
using Utility;
using DevExpress.XtraBars;

namespace UI
{
    /// <summary>
    /// 会员
    /// </summary>
    public class BD_Member : BD_Person
    {
        /// <summary>
        /// 新增会员积分为0
        /// </summary>
        public BD_Member() : base("MemberName", "Score", DataManager.sharedInstance.GetMember)
        {
        }

        protected override void InitData()
        {
            // The toolbar is set up before base.InitData, and its buttons appear in the order of
            // this array.
            InitBarButtonItem(new BarButtonItem[] { btnNew, btnDelete, btnSave, btnSubmit, btnRefresh, btnOpen, btnExport, btnClose });
            SetBarButtonItem(btnSubmit, "发送短信", null);
            base.InitData();
            //积分由销售累计，只读
            GridColumnHelper.CreateColumn(grv, "WeChat", "微信", 120, true);
            GridColumnHelper.CreateColumn(grv, "Score", "积分", 80, true);
            EditorCreateHelper.CreateRepositoryItemMemoEdit(GridColumnHelper.CreateColumn(grv, "Remark", "备注", 300, true));
            GridColumnCreateHelper.SetActionColumnAllowEdit(grv, true, new string[] { "MemberName", "Tel", "WeChat", "Remark" });
        }

        /// <summary>
        /// 给选中的会员发送短信
        /// </summary>
        protected override void Action_Submit()
        {
            // false skips the permission filter, so every selected row is passed on. With nothing
            // selected, the focused row is used.
            DataRow[] rows = GetSelectedRows(grv, false);
            if (rows.Length == 0)
            {
                ShowMessageAutoHide("未选中会员");
                return;
            }
            // using disposes the dialog once ShowDialog returns.
            using (BD_SMSDialog form = new BD_SMSDialog())
            {
                form.rows = rows;
                form.ShowDialog();
            }
        }
    }
}
