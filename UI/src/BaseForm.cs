/*
 * Base for the application's forms. It builds one toolbar with a fixed set of buttons and holds
 * fields that subclasses and child forms share: the data set, tables, key names, status and fill
 * settings, and editors stored by upper-cased field name. It also lays out editors on a grid of
 * 240×30 px cells. Subclasses choose which buttons appear through InitBarButtonItem and handle
 * clicks by overriding ClickBarButtonItem. Editors get their bounds from GetSizeLocation, whose
 * cursor moves left to right and then down, so the order of calls decides where each editor lands.
 * Messages and the loading indicator go through MainForm.mainForm and do nothing while it is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Utility;
using DBUtility;

namespace UI
{
    /// <summary>
    /// 窗体基类：工具栏、共享字段、编辑控件布局、权限检查
    /// </summary>
    public class BaseForm : XtraForm
    {
        #region 控件
        /// <summary>
        /// Owns the error provider and the bar manager, which are disposed together in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected DXErrorProvider dxErrorProvider;
        protected BarManager barManager;
        protected Bar buttonBar;
        protected BarButtonItem btnRefresh, btnNew, btnDelete, btnAddList, btnDeleteList, btnEdit, btnCopy, btnPreview, btnOpen,
            btnSave, btnSaveTo, btnExport, btnPrint, btnSubmit, btnRevoke, btnYes, btnNo, btnClose;
        protected GridControl grid;
        #endregion

        #region 共享字段
        /// <summary>
        /// Read with field.ToUpper() (for example "StartDate" becomes STARTDATE), so editors must
        /// be registered under upper-case keys.
        /// </summary>
        public Dictionary<string, BaseEdit> baseEditDictionary = new Dictionary<string, BaseEdit>();
        public DataSet ds;
        public DataTable dtMaster, dtDetail, dtItem;
        /// <summary>
        /// Upper case like the table columns; subclasses may replace it, as BD_User does with
        /// USERID.
        /// </summary>
        public string masterID = "MASTERID", detailID, itemID;
        public string parentID, action;
        public int status;
        protected int statusNext;
        public string statusColumn;
        protected string fillerColumn, fillTimeColumn;
        protected bool fillMode, childMode, statusMode;
        //操作类型：按钮标题，子窗体以它为标题
        public string operateType;
        //子窗体编辑的行
        public DataRow masterRow;
        //编辑区每行的单元格数
        protected int columnCount = 4;
        #endregion

        #region 布局
        //单元格大小、边距
        private const int cellWidth = 240, cellHeight = 30, margin = 3;
        //布局游标：下一个单元格
        private XY xy = new XY();
        //已占用的单元格
        private HashSet<Point> usedCells = new HashSet<Point>();
        #endregion

        #region 构造
        public BaseForm()
        {
            // Created first so the error provider and bar manager below can be registered in it.
            components = new System.ComponentModel.Container();
            dxErrorProvider = new DXErrorProvider(components);
            dxErrorProvider.ContainerControl = this;

            barManager = new BarManager(components);
            buttonBar = new Bar(barManager, "buttonBar");
            buttonBar.DockStyle = BarDockStyle.Top;
            barManager.Form = this;
            // The lambda captures id and increments it, so buttons get ids in creation order, from
            // 0 for Refresh to 17 for Close.
            int id = 0;
            Func<string, BarButtonItem> create = caption => new BarButtonItem { Caption = caption, Id = id++ };
            // Creating the buttons does not show them; a button reaches the bar only through
            // InitBarButtonItem.
            btnRefresh = create("刷新");
            btnNew = create("新增");
            btnDelete = create("删除");
            btnAddList = create("增行");
            btnDeleteList = create("删行");
            btnEdit = create("修改");
            btnCopy = create("复制");
            btnPreview = create("预览");
            btnOpen = create("导入");
            btnSave = create("保存");
            btnSaveTo = create("另存");
            btnExport = create("导出");
            btnPrint = create("打印");
            btnSubmit = create("提交");
            btnRevoke = create("撤销");
            btnYes = create("确定");
            btnNo = create("取消");
            btnClose = create("关闭");
            //还没有要保存的修改
            btnSave.Enabled = false;
            btnPrint.Glyph = Properties.Resources.Action_Print;
            btnClose.Glyph = Properties.Resources.Close;
            // One handler on the manager forwards every item click to ClickBarButtonItem, which
            // does nothing until a subclass overrides it.
            barManager.ItemClick += (sender, e) => ClickBarButtonItem(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container's components only when called from Dispose() and not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 工具栏
        /// <summary>
        /// 工具栏点击事件，由子类分派
        /// </summary>
        protected virtual void ClickBarButtonItem(ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// 工具栏只显示这些按钮，按给定顺序
        /// </summary>
        protected void InitBarButtonItem(params BarButtonItem[] items)
        {
            // Each call appends to the bar, so buttons show in argument order after any that
            // earlier calls added.
            foreach (BarButtonItem item in items)
            {
                barManager.Items.Add(item);
                buttonBar.ItemLinks.Add(item);
            }
        }

        /// <summary>
        /// 修改按钮标题和图标，图标为null时保留原图标
        /// </summary>
        protected void SetBarButtonItem(BarButtonItem item, string caption, Image glyph)
        {
            item.Caption = caption;
            if (glyph != null) item.Glyph = glyph;
        }

        /// <summary>
        /// 提交表格中正在编辑的值（编辑控件的值随输入提交）
        /// </summary>
        protected void SetTextActionFocus()
        {
            // PostEditor writes the value of the cell being edited into the data source, so code
            // that reads dtMaster afterwards sees it.
            if (grid != null) (grid.FocusedView as GridView).PostEditor();
        }
        #endregion

        #region 等待窗、消息
        public void ShowLoading()
        {
            // MainForm.mainForm is static; while it is null, this call and the two below do
            // nothing.
            if (MainForm.mainForm != null) MainForm.mainForm.ShowLoading();
        }

        public void HideLoading()
        {
            if (MainForm.mainForm != null) MainForm.mainForm.HideLoading();
        }

        /// <summary>
        /// By default it shows the success text for 1000 ms.
        /// </summary>
        public void ShowMessageAutoHide(string message = "操作成功", int during = 1000)
        {
            if (MainForm.mainForm != null) MainForm.mainForm.ShowMessageAutoHide(message, during);
        }

        /// <summary>
        /// 提示后选中有误的编辑控件，返回false
        /// </summary>
        protected bool Refuse(string field, string message)
        {
            ShowMessageAutoHide(message, 1000);
            // Precondition: an editor must be registered under the upper-cased field name, or the
            // dictionary indexer throws.
            baseEditDictionary[field.ToUpper()].Focus();
            baseEditDictionary[field.ToUpper()].SelectAll();
            // Always returns false, so a validator can simply return Refuse(...).
            return false;
        }
        #endregion

        #region 权限、选中行
        /// <summary>
        /// 填写模式：记录填写人、填写时间列
        /// </summary>
        protected void SetFillMode(string fillerColumn, string fillTimeColumn, bool childMode)
        {
            // Nothing resets fillMode, so once set it stays on for the life of the form.
            fillMode = true;
            this.fillerColumn = fillerColumn;
            this.fillTimeColumn = fillTimeColumn;
            this.childMode = childMode;
        }

        /// <summary>
        /// 填写模式下，非管理员只能操作自己填写的记录
        /// </summary>
        public bool CheckPermissions(DataRow dr, bool showMessage = true)
        {
            // Passes when fill mode is off, when IsAdmin is 1, or when the filler text equals
            // UserName. If a row was filled by "A", only user "A" or an admin may act on it.
            if (!fillMode || DataManager.userModel.IsAdmin == 1 || string.Concat(dr[fillerColumn]) == DataManager.userModel.UserName) return true;
            if (showMessage) ShowMessageAutoHide(string.Format("只能修改自己填写的记录，该记录由{0}填写", dr[fillerColumn]));
            return false;
        }

        /// <summary>
        /// 选中的行，没有选中时为焦点行；status为-1时不检查状态
        /// </summary>
        public List<DataRow> GetGridViewSelectedRows(GridView gridView, string statusColumn, int status)
        {
            // Turns selected row handles into DataRows; a handle with no DataRow gives null, and
            // the filter below removes it.
            List<DataRow> rows = gridView.GetSelectedRows().Select(handle => gridView.GetDataRow(handle)).ToList();
            // With nothing selected, the focused row is used instead; if that is also null, the
            // filter drops it and the list is empty.
            if (rows.Count == 0) rows.Add(gridView.GetFocusedDataRow());
            // Status is compared as text, so status 2 matches a cell whose text is "2". With -1
            // the check short-circuits and statusColumn is never read.
            return rows.Where(dr => dr != null && (status == -1 || string.Concat(dr[statusColumn]) == status.ToString())).ToList();
        }

        /// <summary>
        /// 选中的行；checkPermissions为true时只留有权操作的行
        /// </summary>
        public DataRow[] GetSelectedRows(GridView gridView, bool checkPermissions = true)
        {
            // Uses -1 so status is ignored. Permissions are checked silently, so rows the user may
            // not touch are dropped without a message.
            return GetGridViewSelectedRows(gridView, statusColumn, -1).Where(dr => !checkPermissions || CheckPermissions(dr, false)).ToArray();
        }
        #endregion

        #region 编辑区布局
        /// <summary>
        /// 从布局游标起找下一块空闲的colSpan×rowSpan个单元格，返回其位置大小；newLine为true时从新行开始
        /// </summary>
        public Rectangle GetSizeLocation(int colSpan, int rowSpan, bool newLine = false)
        {
            // Clamps colSpan to the range 1 through columnCount: with 4 columns, 6 becomes 4 and 0
            // becomes 1. rowSpan is not clamped.
            colSpan = Math.Max(1, Math.Min(colSpan, columnCount));
            // A negative cursor restarts layout at the top-left cell.
            if (xy.x < 0) xy.x = xy.y = 0;
            // Moves down only if something has already been placed in the current row to the left
            // of the cursor.
            if (newLine && xy.x > 0)
            {
                xy.x = 0;
                xy.y++;
            }
            // Scans right and then down until the span fits in the row and all its cells are free,
            // which skips cells held by earlier editors that span several rows.
            while (xy.x + colSpan > columnCount || !IsFree(xy.x, xy.y, colSpan, rowSpan))
            {
                // Increments before testing: with 4 columns, the cursor at x=3 and colSpan 2, x
                // becomes 4, 4+2 is more than 4, so the cursor wraps to x=0 on the next row.
                if (++xy.x + colSpan > columnCount)
                {
                    xy.x = 0;
                    xy.y++;
                }
            }
            // Marks every covered cell as used so that later calls skip it.
            for (int i = 0; i < colSpan; i++)
                for (int j = 0; j < rowSpan; j++) usedCells.Add(new Point(xy.x + i, xy.y + j));
            // Each cell is 240×30 px, inset by 3 px on every side. Cell (1,2) with a 1×1 span
            // gives x=243, y=63 and a size of 234×24.
            Rectangle rect = new Rectangle(margin + xy.x * cellWidth, margin + xy.y * cellHeight, colSpan * cellWidth - 2 * margin, rowSpan * cellHeight - 2 * margin);
            // The next call starts just right of this span and may wrap to the next row.
            xy.x += colSpan;
            return rect;
        }

        private bool IsFree(int x, int y, int colSpan, int rowSpan)
        {
            for (int i = 0; i < colSpan; i++)
                for (int j = 0; j < rowSpan; j++)
                    if (usedCells.Contains(new Point(x + i, y + j))) return false;
            return true;
        }

        //已布局的行数
        private int RowCount
        {
            // The highest used row index plus one, so a two-row editor starting in row 3 gives 5.
            get { return usedCells.Count == 0 ? 0 : usedCells.Max(p => p.Y) + 1; }
        }

        /// <summary>
        /// 窗体大小适应编辑区和工具栏，居中显示
        /// </summary>
        protected void SetFormSize(Form form)
        {
            // The first control docked Fill is taken as the editor area. If there is none, the
            // form itself is used, and the client size then becomes exactly the grid size.
            Control panel = form.Controls.Cast<Control>().FirstOrDefault(c => c.Dock == DockStyle.Fill) ?? form;
            form.WindowState = FormWindowState.Normal;
            // Keeps everything around the panel, such as the toolbar and borders, and sizes the
            // panel to the grid: 4 columns give 4×240+6 = 966 px, and 3 rows give 3×30+6 = 96 px.
            form.ClientSize = new Size(form.ClientSize.Width - panel.ClientSize.Width + columnCount * cellWidth + 2 * margin,
                form.ClientSize.Height - panel.ClientSize.Height + RowCount * cellHeight + 2 * margin);
            Rectangle area = Screen.GetWorkingArea(form);
            // Centres the form in the working area of its screen; Math.Max keeps the top-left
            // corner inside that area when the form is larger.
            form.Location = new Point(area.X + Math.Max(0, (area.Width - form.Width) / 2), area.Y + Math.Max(0, (area.Height - form.Height) / 2));
        }

        /// <summary>
        /// 面板高度适应其中的编辑控件
        /// </summary>
        protected void SetPanelHeight(Control panel, int height)
        {
            // Takes the lowest child bottom plus 3 px above and below plus height. Children ending
            // at 57 with height 0 give 63; an empty panel gives 6 + height.
            panel.Height = panel.Controls.Cast<Control>().Select(c => c.Bottom).DefaultIfEmpty(0).Max() + 2 * margin + height;
        }
        #endregion

        #region 编辑控件
        /// <summary>
        /// 商品特征值编辑控件：品牌、名称、货号、颜色、尺码、批次，可选采购价格、销售价格
        /// </summary>
        protected void CreateProductEigenvalueEdits(Control panel, bool purchasePrice, bool sellPrice, bool readOnly)
        {
            // Each editor takes the next free cell in this order. The brand, name, colour and size
            // lists are fetched from DataManager on every call.
            CreateProductComboBoxEdit("ProductBrand", "品牌", panel, DataManager.sharedInstance.GetProductBrand(), readOnly);
            CreateProductComboBoxEdit("ProductName", "名称", panel, DataManager.sharedInstance.GetProductName(), readOnly);
            EditorCreateHelper.CreateTextEdit("ProductArticleNum", "货号", GetSizeLocation(1, 1, false), panel, baseEditDictionary, readOnly);
            CreateProductComboBoxEdit("ProductColor", "颜色", panel, DataManager.sharedInstance.GetProductColor(), readOnly);
            CreateProductComboBoxEdit("ProductSize", "尺码", panel, DataManager.sharedInstance.GetProductSize(), readOnly);
            EditorCreateHelper.CreateTextEdit("Batch", "批次", GetSizeLocation(1, 1, false), panel, baseEditDictionary, readOnly);
            // The price editors are optional and, when present, follow batch in that order.
            if (purchasePrice) EditorCreateHelper.CreateSpinEdit("PurchasePrice", "采购价格", GetSizeLocation(1, 1, false), panel, baseEditDictionary, readOnly);
            if (sellPrice) EditorCreateHelper.CreateSpinEdit("SellPrice", "销售价格", GetSizeLocation(1, 1, false), panel, baseEditDictionary, readOnly);
        }

        //下拉列表为已登记的值，也可输入新值
        protected void CreateProductComboBoxEdit(string field, string caption, Control panel, DataTable dt, bool readOnly)
        {
            ComboBoxEdit edit = EditorCreateHelper.CreateComboBoxEdit(field, caption, GetSizeLocation(1, 1, false), panel, baseEditDictionary, readOnly);
            edit.Properties.TextEditStyle = TextEditStyles.Standard;
            // Values are read from the upper-cased column of dt, such as PRODUCTBRAND, and DBNull
            // values become empty entries.
            foreach (DataRow dr in dt.Rows) edit.Properties.Items.Add(string.Concat(dr[field.ToUpper()]));
        }

        /// <summary>
        /// 在查询控件后放查询、清空按钮；查询按钮和查询控件中的回车执行查询，清空按钮清空查询控件
        /// </summary>
        protected void CreateQueryButtonEdit(Control panel, EditorActionDelegate queryDelegate, EditorActionDelegate2 clearDelegate)
        {
            // Only editors that are inside panel at the moment of this call are included, so it
            // must come after the query editors are created.
            List<BaseEdit> edits = baseEditDictionary.Values.Where(edit => panel.Contains(edit)).ToList();
            foreach (BaseEdit edit in edits)
            {
                edit.KeyDown += (sender, e) =>
                {
                    if (e.KeyCode != Keys.Enter) return;
                    // Keeps the Enter key from also being handled as a keystroke by the editor.
                    e.SuppressKeyPress = true;
                    queryDelegate();
                };
            }
            // The button group takes the next free cell and is right-aligned in it: in the first
            // cell (x=3, width 234), a width of 130 puts it at x=107.
            Rectangle rect = GetSizeLocation(1, 1, false);
            UC_QueryButton queryButton = new UC_QueryButton();
            // The first two child controls of UC_QueryButton become the query and clear buttons.
            queryButton.Controls[0].Text = "查询";
            queryButton.Controls[1].Text = "清空";
            queryButton.Controls[1].Width = 60;
            queryButton.Width = 130;
            queryButton.Location = new Point(rect.Right - queryButton.Width, rect.Y);
            queryButton.queryDelegate = queryDelegate;
            // Clearing sets the EditValue of each editor collected above to null.
            queryButton.clearDelegate = () => edits.ForEach(edit => edit.EditValue = null);
            panel.Controls.Add(queryButton);
            // Extra height 0 means the panel grows only enough to fit its lowest control plus
            // margins.
            SetPanelHeight(panel, 0);
        }
        #endregion
    }
}
