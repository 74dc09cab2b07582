using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using UI;
using Utility;
using Xunit;

namespace Tests.UI
{
    /// <summary>BaseForm as the list screens and dialogs use it.</summary>
    public class BaseFormTests
    {
        class TestForm : BaseForm
        {
            public readonly List<BarItem> clicked = new List<BarItem>();
            public BarButtonItem New { get { return btnNew; } }
            public BarButtonItem Close { get { return btnClose; } }
            public BarManager Manager { get { return barManager; } }
            public void Toolbar() { InitBarButtonItem(btnNew, btnClose); }
            public void Query(Control panel, EditorActionDelegate query) { CreateQueryButtonEdit(panel, query, null); }
            protected override void ClickBarButtonItem(ItemClickEventArgs e) { clicked.Add(e.Item); }
        }

        [Fact]
        public void GetSizeLocation_FillsFreeCellsRowByRow()
        {
            using (BaseForm form = new BaseForm())
            {
                // the edit dialogs' order: 8 single cells, discount and quantity, a 3×2 remark, filler, fill time
                List<Rectangle> cells = Enumerable.Range(0, 10).Select(i => form.GetSizeLocation(1, 1)).ToList();
                Rectangle remark = form.GetSizeLocation(3, 2);
                Rectangle filler = form.GetSizeLocation(1, 1), fillTime = form.GetSizeLocation(1, 1);
                Assert.Equal(cells[0].Y, cells[3].Y);
                Assert.Equal(cells[0].X, cells[4].X);
                Assert.True(cells[4].Y > cells[0].Y);
                Assert.Equal(new Point(cells[0].X, cells[8].Y + cells[4].Y - cells[0].Y), remark.Location);
                Assert.True(remark.Width > 2 * cells[0].Width && remark.Height > cells[0].Height);
                Assert.Equal(new Point(cells[3].X, remark.Y), filler.Location);
                Assert.Equal(cells[3].X, fillTime.X);
                Assert.True(fillTime.Y > filler.Y && fillTime.Y < remark.Bottom);
                List<Rectangle> all = cells.Concat(new[] { remark, filler, fillTime }).ToList();
                Assert.DoesNotContain(all, a => all.Any(b => a != b && a.IntersectsWith(b)));
            }
        }

        [Fact]
        public void ToolbarAndQueryButtons_DoTheirActions()
        {
            using (TestForm form = new TestForm())
            {
                form.Show();
                form.Toolbar();
                Assert.Equal(new BarItem[] { form.New, form.Close }, form.Manager.Items);
                form.New.PerformClick();
                Assert.Equal(new BarItem[] { form.New }, form.clicked);

                Panel panel = new Panel();
                form.Controls.Add(panel);
                TextEdit article = EditorCreateHelper.CreateTextEdit("ProductArticleNum", "货号", form.GetSizeLocation(1, 1), panel, form.baseEditDictionary);
                int queries = 0;
                form.Query(panel, () => queries++);
                article.EditValue = "A1";
                // Enter in a query editor runs the query, as a scanner ending its code does
                TextBox box = article.Controls.OfType<TextBox>().First();
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal(1, queries);
                UC_QueryButton buttons = panel.Controls.OfType<UC_QueryButton>().Single();
                Assert.True(buttons.Left > article.Left);
                SimpleButton[] b = buttons.Controls.OfType<SimpleButton>().ToArray();
                b[0].PerformClick();
                Assert.Equal(2, queries);
                b[1].PerformClick();
                Assert.Null(article.EditValue);
            }
        }
    }
}
