// Stand-in for DevExpress.XtraBars.Ribbon (DevExpress WinForms 16.1): the ribbon drawn as tool strips (one button per
// page on top, the page's groups below, each group's item links as buttons), the ribbon form, and the gallery types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        private RibbonControl ribbon;
        public RibbonControl Ribbon
        {
            get { return ribbon; }
            set { ribbon = value; if (value != null && value.Parent != this) Controls.Add(value); }
        }
    }

    public class RibbonPageGroup
    {
        public RibbonPageGroup() { ItemLinks = new BarItemLinkCollection(); }
        public string Name { get; set; }
        public string Text { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }
    }

    public class RibbonPage
    {
        private string text = "";
        public RibbonPage() { Groups = new RibbonPageGroupCollection(); }
        public string Name { get; set; }
        public string Text { get { return text; } set { text = value ?? ""; TextChanged?.Invoke(this, EventArgs.Empty); } }
        public RibbonPageGroupCollection Groups { get; private set; }
        internal event EventHandler TextChanged;
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }
    }

    /// <summary>The ribbon: a strip of page buttons and, under it, the selected page's groups and items (wrapping).</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly ToolStrip header = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        private readonly Dictionary<RibbonPage, ToolStrip> strips = new Dictionary<RibbonPage, ToolStrip>();
        private RibbonPage selected;
        private bool layingOut;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Items = new BarItems(null);
            Pages = new RibbonPageCollection();
            ExpandCollapseItem = new BarButtonItem();
            Controls.Add(header);
        }

        public BarItems Items { get; private set; }
        public RibbonPageCollection Pages { get; private set; }
        public BarItem ExpandCollapseItem { get; private set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// Stored only and never read here, so the ribbon draws no expand/collapse button either
        /// way, unlike DevExpress, where this setting shows or hides that button.
        /// </summary>
        public DefaultBoolean ShowExpandCollapseButton { get; set; }

        private void Build()
        {
            // Builds only once, so pages, groups and item links added after the first build, and
            // later changes to group captions, are never shown, unlike DevExpress, whose ribbon
            // shows such changes.
            if (strips.Count > 0 || Pages.Count == 0) return;
            SuspendLayout();
            foreach (RibbonPage page in Pages)
            {
                var tab = new ToolStripButton(page.Text) { Font = new Font(header.Font, FontStyle.Bold) };
                RibbonPage p = page;
                p.TextChanged += (s, e) => tab.Text = p.Text;
                tab.Click += (s, e) => Select(p);
                header.Items.Add(tab);

                var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow, Dock = DockStyle.Top, Visible = false, ImageScalingSize = new Size(32, 32) };
                foreach (RibbonPageGroup g in page.Groups)
                {
                    if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(new ToolStripLabel(g.Text) { ForeColor = SystemColors.GrayText });
                    foreach (BarItem item in g.ItemLinks) strip.Items.Add(item.CreateLink(true));
                }
                strips[page] = strip;
                Controls.Add(strip);
                strip.BringToFront();
            }
            ResumeLayout();
            Select(Pages[0]);
        }

        private void Select(RibbonPage page)
        {
            selected = page;
            foreach (var pair in strips) pair.Value.Visible = pair.Key == page;
            for (int i = 0; i < header.Items.Count; i++) ((ToolStripButton)header.Items[i]).Checked = Pages[i] == page;
            PerformLayout();
        }

        protected override void OnCreateControl() { Build(); base.OnCreateControl(); }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (layingOut) return;
            layingOut = true;
            int h = header.Height;
            foreach (var s in strips.Values) if (s.Visible) h += s.GetPreferredSize(new Size(Width, 0)).Height;
            if (Height != h) Height = h;
            layingOut = false;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { Build(); }
    }

    public class GalleryItem
    {
        public string Caption { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public bool Checked { get; set; }
    }

    public class GalleryItemGroup
    {
        public GalleryItemGroup() { Items = new Collection<GalleryItem>(); }
        public string Caption { get; set; }
        public Collection<GalleryItem> Items { get; private set; }
    }

    /// <summary>The gallery of a SkinRibbonGalleryBarItem: its groups of items.</summary>
    public class InRibbonGallery
    {
        public InRibbonGallery() { Groups = new Collection<GalleryItemGroup>(); }
        public Collection<GalleryItemGroup> Groups { get; private set; }
        /// <summary>The drop-down lists every item, so each is already in view.</summary>
        public void MakeVisible(GalleryItem item) { }
    }

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item) { Item = item; }
        public GalleryItem Item { get; private set; }
    }
    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);
}
