/*
 * Staff list form built on BD_Person and keyed by USERID, with password, admin flag and remark
 * columns, where new rows start with IsAdmin 0. Saving first checks every row for phone and
 * password rules and stops at the first row that fails. Only after that does it hash passwords
 * that are new or changed, and then it calls the base save.
 */
using System.Data;
using DBUtility;
using Utility;
using DevExpress.XtraBars;

namespace UI
{
    /// <summary>
    /// 店员
    /// </summary>
    public class BD_User : BD_Person
    {
        /// <summary>
        /// 新增店员默认非管理员；登录还要求密码6位或6位以上
        /// </summary>
        public BD_User() : base("UserName", "IsAdmin", DataManager.sharedInstance.GetUser)
        {
            // Replaces the MASTERID default, so Action_New writes the new Guid into USERID.
            masterID = "UserID".ToUpper();
        }

        protected override void InitData()
        {
            InitBarButtonItem(new BarButtonItem[] { btnNew, btnDelete, btnSave, btnRefresh, btnOpen, btnExport, btnClose });
            base.InitData();
            //手机、密码、管理员(1是 0否)是登录读取的列
            GridColumnHelper.CreateColumn(grv, "PassWord", "密码", 100, true);
            EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "IsAdmin", "管理员", 60, true));
            EditorCreateHelper.CreateRepositoryItemMemoEdit(GridColumnHelper.CreateColumn(grv, "Remark", "备注", 300, true));
        }

        /// <summary>
        /// 登录按手机和密码：有行手机不正确或店内重复，或密码不足6位，则提示“姓名：…”，不保存
        /// </summary>
        protected override bool Action_Save()
        {
            if (!GridHelper.ValidateGridEditor(grid)) return false;
            foreach (DataRow dr in dtMaster.Select())
            {
                string tel = string.Concat(dr["Tel".ToUpper()]);
                // The filter counts current rows with this phone number, and any count other than
                // 1 means a duplicate. The length check applies to whatever is stored in the cell
                // at that moment.
                if (!RegexHelper.IsMobilePhone(tel) || dtMaster.Select(string.Format("Tel='{0}'", tel)).Length != 1 || string.Concat(dr["PassWord".ToUpper()]).Length < 6)
                {
                    ShowMessageAutoHide(string.Format("{0}：手机不正确或重复，或密码不足6位", dr["UserName".ToUpper()]));
                    return false;
                }
            }
            //新填或改过的密码存为散列
            foreach (DataRow dr in dtMaster.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
            {
                // A modified row whose PASSWORD still equals its Original version keeps its stored
                // value, so a password that was already hashed is not hashed again.
                if (dr.RowState == DataRowState.Added || !Equals(dr["PassWord".ToUpper(), DataRowVersion.Original], dr["PassWord".ToUpper()]))
                    dr["PassWord".ToUpper()] = UserModel.HashPassWord(string.Concat(dr["PassWord".ToUpper()]));
            }
            return base.Action_Save();
        }
    }
}
