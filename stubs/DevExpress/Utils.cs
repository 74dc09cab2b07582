// Stand-in for DevExpress.Utils (DevExpress WinForms 16.1): appearance objects, small enums and key shortcuts, on System.Drawing.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum EditorShowMode { Default }
    public enum HorzAlignment { Default }

    public class KeyShortcut
    {
        /// <summary>
        /// The key is dropped in this stub, unlike DevExpress, where a KeyShortcut keeps it as its
        /// Key.
        /// </summary>
        public KeyShortcut(Keys key) { }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        private Font font;
        private Color foreColor, backColor;
        public AppearanceObject() { Options = new AppearanceOptions(); }
        public AppearanceOptions Options { get; private set; }
        public Font Font { get { return font; } set { font = value; Options.UseFont = value != null; Changed?.Invoke(this, System.EventArgs.Empty); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = !value.IsEmpty; Changed?.Invoke(this, System.EventArgs.Empty); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = !value.IsEmpty; Changed?.Invoke(this, System.EventArgs.Empty); } }
        public event System.EventHandler Changed;

        // Puts the colours and font that are in use on a WinForms control.
        public void ApplyTo(Control c)
        {
            if (Options.UseFont && font != null) c.Font = font;
            if (Options.UseForeColor && !foreColor.IsEmpty) c.ForeColor = foreColor;
            if (Options.UseBackColor && !backColor.IsEmpty) try { c.BackColor = backColor; } catch (System.ArgumentException) { }
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
    }

    public class SuperToolTip { }
}
