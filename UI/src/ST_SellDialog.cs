/*
 * Dialog for entering or editing one sale: it builds product, discount, quantity, member phone and
 * remark editors, with read-only filler and fill-time editors, and checks them before accepting.
 * The Load handler builds the editors first, then lays out panels, applies read-only state and
 * loads values. ValidateControlValue checks the required product fields and the price, discount
 * and quantity ranges, then defers to the base check.
 */
using System;
using System.Windows.Forms;

using Utility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Filtering;

namespace UI
{
    /// <summary>
    /// ST_SellDialog 的摘要说明。
    /// </summary>
    public partial class ST_SellDialog : BaseForm2
    {
        #region 构造函数

        public ST_SellDialog()
        {
            // Must come before RegisterEvent, because the Load handler uses scrollPanel, which is
            // created here.
            InitializeComponent();

            //注册事件
            RegisterEvent();
        }

        #endregion

        #region 初始化数据

        /// <summary>
        /// 初始化控件数据
        /// </summary>
        private void InitData()
        {
            //商品特征值
            CreateProductEigenvalueEdits(scrollPanel, false, true, false);
            //折扣
            EditorCreateHelper.CreateSpinEdit("Discount", "折扣",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary, false, 1);
            //数量
            EditorCreateHelper.CreateSpinEdit("Quantity", "数量",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary, false, 1);
            //会员手机
            EditorCreateHelper.CreateTextEdit("Tel", "会员手机",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary);
            //备注
            EditorCreateHelper.CreateMemoEdit("Remark", "备注",
                GetSizeLocation(columnCount - 1, 2), scrollPanel, baseEditDictionary);

            //填写人
            EditorCreateHelper.CreateTextEdit("Filler", "填写人",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary, true);
            //填写时间
            EditorCreateHelper.CreateDateEdit("FillTime", "填写时间",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary, true);

            SetFormSize(this);
        }

        #endregion

        #region 基类函数

        /// <summary>
        /// 验证控件值是否合法
        /// </summary>
        protected override bool ValidateControlValue()
        {
            // The six product and batch editors must be filled; if any is empty, validation fails
            // at once.
            if (ValidateHelper.ValidateEditNull(baseEditDictionary["ProductBrand".ToUpper()],
                baseEditDictionary["ProductName".ToUpper()],
                baseEditDictionary["ProductArticleNum".ToUpper()],
                baseEditDictionary["ProductColor".ToUpper()],
                baseEditDictionary["ProductSize".ToUpper()],
                baseEditDictionary["Batch".ToUpper()]))
                return false;

            // There is no SellPrice editor created in InitData, so this lookup depends on
            // CreateProductEigenvalueEdits having added it.
            if (DBUtility.CalculateHelper.ConventToDecimal(
                    baseEditDictionary["SellPrice".ToUpper()].EditValue) <= 0)
            {
                ShowMessageAutoHide(string.Format("销售价格不能小于等于0"), 1000);
                baseEditDictionary["SellPrice".ToUpper()].Focus();
                baseEditDictionary["SellPrice".ToUpper()].SelectAll();
                return false;
            }

            if (DBUtility.CalculateHelper.ConventToDecimal(
                    baseEditDictionary["Discount".ToUpper()].EditValue) <= 0)
            {
                ShowMessageAutoHide(string.Format("折扣不能小于等于0"), 1000);
                baseEditDictionary["Discount".ToUpper()].Focus();
                baseEditDictionary["Discount".ToUpper()].SelectAll();
                return false;
            }

            // Quantity may be negative but not zero, unlike price and discount, which must be
            // positive.
            if (DBUtility.CalculateHelper.ConvertToInt(
                    baseEditDictionary["Quantity".ToUpper()].EditValue) == 0)
            {
                ShowMessageAutoHide(string.Format("数量不能等于0"), 1000);
                baseEditDictionary["Quantity".ToUpper()].Focus();
                baseEditDictionary["Quantity".ToUpper()].SelectAll();
                return false;
            }

            // The base check runs only after every rule above has passed.
            return base.ValidateControlValue();
        }

        #endregion

        #region 注册事件

        /// <summary>
        /// 注册控件事件
        /// </summary>
        private void RegisterEvent()
        {
            // The order matters: editors must exist before panels are laid out, read-only state is
            // set and values are loaded.
            this.Load += (sender, e) =>
            {
                ShowLoading();

                //菜单工具栏
                InitBarButtonItem(this.btnYes, this.btnNo);

                //初始化数据
                InitData();

                //设置内容面板
                InitPanels(this.scrollPanel);

                //设置控件只读特性
                SetControlReadOnly();

                //设置控件值
                SetControlValue();

                // The form is made fully opaque only after every editor has been filled.
                this.Opacity = 1;
                HideLoading();
            };
        }

        #endregion
    }
}
