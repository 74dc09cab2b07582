// Stand-in for DevExpress.XtraBars (DevExpress WinForms 16.1): bar items shown as tool strip buttons a user clicks,
// the BarManager that puts its bars (ToolStrips) on a form, and the skin gallery item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Only Always and Never exist in this stub; DevExpress's BarItemVisibility also has
    /// OnlyInCustomizing and OnlyInRuntime.
    /// </summary>
    public enum BarItemVisibility { Always, Never }
    /// <summary>
    /// Only Top exists here; DevExpress's BarDockStyle also docks bars at the bottom, left and
    /// right.
    /// </summary>
    public enum BarDockStyle { Top }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        private string caption = "";
        private Image glyph, largeGlyph;
        private bool enabled = true;
        private BarItemVisibility visibility;

        public int Id { get; set; }
        public string Name { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
        public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; OnChanged(); } }
        /// <summary>The manager whose Items hold this item; it hears the item's clicks too.</summary>
        internal BarManager Manager;

        public event ItemClickEventHandler ItemClick;
        internal event EventHandler Changed;
        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public void PerformClick()
        {
            var e = new ItemClickEventArgs(this);
            ItemClick?.Invoke(this, e);
            Manager?.RaiseItemClick(e);
        }

        /// <summary>Makes a tool strip item showing this bar item; it follows the item's changes.</summary>
        internal virtual ToolStripItem CreateLink(bool large)
        {
            var b = new ToolStripButton();
            b.Click += (s, e) => PerformClick();
            UpdateLink(b, large);
            Changed += (s, e) => UpdateLink(b, large);
            return b;
        }

        protected void UpdateLink(ToolStripItem b, bool large)
        {
            Image img = large ? (largeGlyph ?? glyph) : (glyph ?? largeGlyph);
            b.Text = caption;
            b.Image = img;
            b.Enabled = enabled;
            b.Visible = visibility != BarItemVisibility.Never;
            b.DisplayStyle = img == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            b.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            b.ImageScaling = large ? ToolStripItemImageScaling.SizeToFit : ToolStripItemImageScaling.None;
            b.AutoSize = true;
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarItems : Collection<BarItem>
    {
        private readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, BarItem item) { if (manager != null) item.Manager = manager; base.InsertItem(index, item); }
    }

    /// <summary>Item links of a bar or ribbon group.</summary>
    public class BarItemLinkCollection : Collection<BarItem>
    {
        internal event EventHandler Changed;
        public new BarItem Add(BarItem item) { base.Add(item); return item; }
        protected override void InsertItem(int index, BarItem item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>A tool bar: a ToolStrip holding buttons for its item links.</summary>
    public class Bar : Component
    {
        /// <summary>
        /// Bars here are plain WinForms ToolStrips added to the form, not DevExpress bar dock
        /// controls.
        /// </summary>
        internal readonly ToolStrip Strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top };
        public Bar(BarManager manager, string name)
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.Changed += (s, e) => Strip.Items.Add(ItemLinks[ItemLinks.Count - 1].CreateLink(false));
            manager.Attach(this);
        }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public bool Visible { get { return Strip.Visible; } set { Strip.Visible = value; } }
        /// <summary>Top, the only place a bar is put (its strip is docked at the top).</summary>
        public BarDockStyle DockStyle { get; set; }
        protected override void Dispose(bool disposing) { if (disposing) Strip.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Holds the bar items of a form and shows its bars at the form's top.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private Control form;
        private readonly List<Bar> bars = new List<Bar>();
        public BarManager(IContainer container) { Items = new BarItems(this); container?.Add(this); }
        public BarItems Items { get; private set; }
        public event ItemClickEventHandler ItemClick;
        internal void RaiseItemClick(ItemClickEventArgs e) { ItemClick?.Invoke(this, e); }

        public Control Form
        {
            get { return form; }
            set
            {
                form = value;
                foreach (Bar b in bars) Attach(b);
                // Bars stay outermost whatever is docked later.
                form.ControlAdded += (s, e) => { foreach (Bar b in bars) if (e.Control != b.Strip) b.Strip.SendToBack(); };
            }
        }

        internal void Attach(Bar bar)
        {
            if (!bars.Contains(bar)) bars.Add(bar);
            if (form == null || bar.Strip.Parent == form) return;
            form.Controls.Add(bar.Strip);
            bar.Strip.SendToBack();
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A drop-down of skins (Gallery); picking one applies it and raises GalleryItemClick.</summary>
    public class SkinRibbonGalleryBarItem : BarItem
    {
        public SkinRibbonGalleryBarItem() { Gallery = new InRibbonGallery(); }
        public InRibbonGallery Gallery { get; private set; }
        public event GalleryItemClickEventHandler GalleryItemClick;

        internal void Pick(GalleryItem item)
        {
            foreach (GalleryItemGroup g in Gallery.Groups) foreach (GalleryItem i in g.Items) i.Checked = i == item;
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(Convert.ToString(item.Tag));
            GalleryItemClick?.Invoke(this, new GalleryItemClickEventArgs(item));
        }

        internal override ToolStripItem CreateLink(bool large)
        {
            var b = new ToolStripDropDownButton();
            b.DropDownOpening += (s, e) =>
            {
                b.DropDownItems.Clear();
                foreach (GalleryItemGroup g in Gallery.Groups)
                    foreach (GalleryItem i in g.Items)
                    {
                        GalleryItem item = i;
                        var mi = new ToolStripMenuItem(item.Caption, item.Image) { Checked = item.Checked };
                        mi.Click += (s2, e2) => Pick(item);
                        b.DropDownItems.Add(mi);
                    }
            };
            b.DropDownItems.Add(new ToolStripMenuItem(""));
            UpdateLink(b, large);
            Changed += (s, e) => UpdateLink(b, large);
            return b;
        }
    }
}

namespace DevExpress.XtraBars.Helpers
{
    using DevExpress.Skins;
    using DevExpress.XtraBars.Ribbon;

    public static class SkinHelper
    {
        /// <summary>Fills the gallery with one item per skin, its Tag the skin name.</summary>
        public static void InitSkinGallery(SkinRibbonGalleryBarItem item, bool useDefaultCustomization)
        {
            var group = new GalleryItemGroup { Caption = "Skins" };
            foreach (Skin s in SkinManager.Skins)
            {
                string name = s.Name;
                var bmp = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(s.BackColor);
                    using (var b = new SolidBrush(s.AccentColor)) g.FillRectangle(b, 0, 0, 16, 6);
                }
                group.Items.Add(new GalleryItem { Caption = name, Tag = name, Image = bmp, Checked = name == DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName });
            }
            item.Gallery.Groups.Clear();
            item.Gallery.Groups.Add(group);
        }
    }
}
