// Stand-in for DevExpress.LookAndFeel, DevExpress.Skins and DevExpress.UserSkins (DevExpress WinForms 16.1):
// a skin is a named colour scheme put on the open forms, their tool strips and tabs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Skins
{
    public class Skin
    {
        public Skin(string name, Color back, Color fore, Color accent) { Name = name; BackColor = back; ForeColor = fore; AccentColor = accent; }
        public string Name { get; private set; }
        public Color BackColor { get; private set; }
        public Color ForeColor { get; private set; }
        /// <summary>Colour of the ribbon, bars and tab headers.</summary>
        public Color AccentColor { get; private set; }
    }

    public static class SkinManager
    {
        internal static readonly List<Skin> Skins = new List<Skin>
        {
            new Skin("DevExpress Style", SystemColors.Control, SystemColors.ControlText, SystemColors.Control),
            new Skin("Office 2013", Color.White, Color.FromArgb(68, 68, 68), Color.FromArgb(214, 228, 245)),
            new Skin("Black", Color.FromArgb(45, 45, 48), Color.Gainsboro, Color.FromArgb(30, 30, 30)),
        };
        /// <summary>Forms take the skin's colours anyway (there are no skinned title bars to switch on).</summary>
        public static void EnableFormSkins() { }
        internal static Skin Find(string name) { return Skins.Find(s => s.Name == name); }
        internal static void Register(Skin skin) { if (Find(skin.Name) == null) Skins.Add(skin); }
    }
}

namespace DevExpress.UserSkins
{
    using DevExpress.Skins;

    public static class BonusSkins
    {
        /// <summary>Adds the bonus colour schemes to the ones offered.</summary>
        public static void Register()
        {
            SkinManager.Register(new Skin("Blue", Color.FromArgb(214, 228, 245), Color.Black, Color.FromArgb(160, 196, 240)));
            SkinManager.Register(new Skin("Valentine", Color.FromArgb(252, 230, 238), Color.FromArgb(90, 30, 50), Color.FromArgb(240, 160, 190)));
            SkinManager.Register(new Skin("Springtime", Color.FromArgb(236, 246, 228), Color.FromArgb(40, 70, 30), Color.FromArgb(170, 215, 140)));
            SkinManager.Register(new Skin("Coffee", Color.FromArgb(236, 224, 208), Color.FromArgb(70, 45, 25), Color.FromArgb(190, 160, 125)));
        }
    }
}

namespace DevExpress.LookAndFeel
{
    using DevExpress.Skins;

    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();
        private string skinName = "DevExpress Style";
        public string SkinName { get { return skinName; } }

        public void SetSkinStyle(string name)
        {
            if (SkinManager.Find(name) == null) return;
            skinName = name;
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f.InvokeRequired) f.BeginInvoke((Action)(() => Apply(f))); else Apply(f);
        }

        /// <summary>Puts the current scheme on a form and what it holds.</summary>
        internal void Apply(Control c)
        {
            Skin s = SkinManager.Find(skinName);
            if (s == null) return;
            if (c is Form || c is TabPage || c is SplitterPanel) { c.BackColor = s.BackColor; c.ForeColor = s.ForeColor; }
            else if (c is ToolStrip || c is TabControl) { c.BackColor = s.AccentColor; c.ForeColor = s.ForeColor; }
            if (c is ToolStrip ts)
            {
                ts.Renderer = new SkinRenderer(s.AccentColor);
                foreach (ToolStripItem i in ts.Items) i.ForeColor = s.ForeColor;
            }
            foreach (Control child in c.Controls) Apply(child);
        }
    }

    /// <summary>Paints a tool strip in the skin's colour (the stock renderers use their own gradients).</summary>
    class SkinRenderer : ToolStripProfessionalRenderer
    {
        private readonly Color back;
        public SkinRenderer(Color back) { this.back = back; }
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.AffectedBounds);
        }
    }
}
