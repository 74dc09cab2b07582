using System.Drawing;

namespace UI.Properties
{
    /// <summary>
    /// 图片资源：图片不属于代码，每个都是同一张空白占位图
    /// </summary>
    internal static class Resources
    {
        private static readonly System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager("UI.Properties.Resources", typeof(Resources).Assembly);

        private static Bitmap Blank()
        {
            return (Bitmap)resourceMan.GetObject("blank");
        }

        internal static Bitmap Action_Cancel { get { return Blank(); } }
        internal static Bitmap Action_Line { get { return Blank(); } }
        internal static Bitmap Action_Query { get { return Blank(); } }
        internal static Bitmap Action_Clear { get { return Blank(); } }
        internal static Bitmap Action_Print { get { return Blank(); } }
        internal static Bitmap Add { get { return Blank(); } }
        internal static Bitmap Remove { get { return Blank(); } }
        internal static Bitmap Close { get { return Blank(); } }
        internal static Bitmap System_Logoff { get { return Blank(); } }
        internal static Bitmap Tool_ResetPassword { get { return Blank(); } }
        internal static Bitmap System_Exit { get { return Blank(); } }
        internal static Bitmap Tool_Calculator { get { return Blank(); } }
        internal static Bitmap Tool_Notepad { get { return Blank(); } }
        internal static Bitmap 店员 { get { return Blank(); } }
        internal static Bitmap 会员 { get { return Blank(); } }
        internal static Bitmap 销售 { get { return Blank(); } }
        internal static Bitmap 盘盈 { get { return Blank(); } }
        internal static Bitmap 采购 { get { return Blank(); } }
        internal static Bitmap 库存 { get { return Blank(); } }
        internal static Bitmap 盘亏 { get { return Blank(); } }
        internal static Bitmap 曲线图 { get { return Blank(); } }
        internal static Bitmap 柱状图 { get { return Blank(); } }
        internal static Bitmap 饼图 { get { return Blank(); } }
        internal static Bitmap 用户手册 { get { return Blank(); } }
    }
}
