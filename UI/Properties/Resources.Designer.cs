namespace UI.Properties
{
    /// <summary>
    /// 强类型资源类，用于查找本地化的图片
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Action_Cancel
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Action_Cancel", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Action_Line
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Action_Line", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Action_Query
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Action_Query", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Action_Clear
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Action_Clear", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Action_Print
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Action_Print", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Add", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Close
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Close", resourceCulture); }
        }

        internal static System.Drawing.Bitmap System_Logoff
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("System_Logoff", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Tool_ResetPassword
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Tool_ResetPassword", resourceCulture); }
        }

        internal static System.Drawing.Bitmap System_Exit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("System_Exit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Tool_Calculator
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Tool_Calculator", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Tool_Notepad
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Tool_Notepad", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 店员
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("店员", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 会员
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("会员", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 销售
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("销售", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 盘盈
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("盘盈", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 采购
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("采购", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 库存
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("库存", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 盘亏
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("盘亏", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 曲线图
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("曲线图", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 柱状图
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("柱状图", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 饼图
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("饼图", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 用户手册
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("用户手册", resourceCulture); }
        }
    }
}
