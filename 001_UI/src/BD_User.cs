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
        public BD_User() : base("UserName", "IsAdmin", "手机不正确或重复，或密码不足6位", DataManager.shardedInstance.GetUser)
        {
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

        protected override bool ValidateRow(DataRow dr)
        {
            return base.ValidateRow(dr) && string.Concat(dr["PassWord".ToUpper()]).Length >= 6;
        }
    }
}
