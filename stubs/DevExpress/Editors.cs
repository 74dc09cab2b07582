// Stand-in for DevExpress.XtraEditors (DevExpress WinForms 16.1): forms, buttons, panels and the data editors,
// each a thin control around its Windows Forms counterpart (TextBox, ComboBox, MonthCalendar, CheckBox,
// PictureBox, radio buttons), plus DevExpress.XtraEditors.DXErrorProvider on ErrorProvider.
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public AppearanceObject Appearance { get; private set; }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DevExpress.LookAndFeel.UserLookAndFeel.Default.Apply(this);
        }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl() { AutoScroll = true; }
    }

    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        private int splitterPosition = -1;
        /// <summary>False stacks the panels one above the other.</summary>
        public bool Horizontal { get { return Orientation == Orientation.Vertical; } set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; } }
        public int SplitterPosition { get { return SplitterDistance; } set { splitterPosition = value; ApplyPosition(); } }
        private void ApplyPosition()
        {
            int room = (Orientation == Orientation.Vertical ? Width : Height) - SplitterWidth;
            if (splitterPosition >= 0 && splitterPosition <= room) try { SplitterDistance = splitterPosition; } catch (InvalidOperationException) { }
        }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); ApplyPosition(); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { ApplyPosition(); }
    }

    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;
        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            UseVisualStyleBackColor = true;
        }
        public new AppearanceObject Appearance { get; private set; }
        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                ImageAlign = value == ImageLocation.MiddleLeft ? ContentAlignment.MiddleLeft : value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
                TextImageRelation = value == ImageLocation.MiddleLeft ? TextImageRelation.ImageBeforeText : value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage : TextImageRelation.Overlay;
            }
        }
    }

    /// <summary>An editor: holds EditValue and shows it in a Windows Forms control docked inside.</summary>
    [DefaultEvent("EditValueChanged")]
    public class BaseEdit : Control
    {
        private object editValue;
        private bool showing;
        private readonly RepositoryItem properties;
        protected Control editor;

        public BaseEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            TabStop = false;
            properties = CreateProperties();
            editor = CreateEditorControl();
            editor.Dock = DockStyle.Fill;
            editor.KeyDown += (s, e) =>
            {
                OnKeyDown(e);
                if (!e.Handled && e.KeyCode == Keys.Enter && EnterMoveNextControl)
                    (FindForm() ?? Parent)?.SelectNextControl(Controls[Controls.Count - 1], true, true, true, true);
            };
            editor.KeyPress += (s, e) => OnKeyPress(e);
            editor.Click += (s, e) => OnClick(e);
            Controls.Add(editor);
            Size = new Size(100, 24);
            properties.Changed += (s, e) => ApplyProperties();
            ApplyProperties();
            ShowValue();
        }

        protected virtual RepositoryItem CreateProperties() { return new RepositoryItem(); }
        protected virtual Control CreateEditorControl() { return new TextBox(); }
        public RepositoryItem Properties { get { return properties; } }

        public object EditValue { get { return editValue; } set { SetValue(ConvertValue(value), false); } }
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;
        public bool EnterMoveNextControl { get; set; }

        public override string Text { get { return editor == null ? "" : DisplayText; } set { EditValue = value; } }
        protected virtual string DisplayText { get { return editor.Text; } }
        protected virtual object ConvertValue(object value) { return value; }

        /// <summary>Called when the value changes in code or by the user.</summary>
        private void SetValue(object value, bool byUser)
        {
            if (Equals(value, editValue) || (value is string s && s.Length == 0 && editValue == null && byUser))
            {
                if (!byUser) ShowValue();
                return;
            }
            if (!byUser) Display(value); // as when typed: the editor shows the new value while it is asked
            // The arguments carry neither the old nor the new value, and setting Cancel does not
            // stop the change here; the DevExpress ChangingEventArgs gives both values, and Cancel
            // keeps the old one.
            EditValueChanging?.Invoke(this, new ChangingEventArgs());
            editValue = value;
            ShowValue();
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Takes a value the user entered in the inner control.</summary>
        protected void UserChanged(object value) { if (!showing) SetValue(value, true); }

        protected void ShowValue() { Display(editValue); }
        private void Display(object value)
        {
            if (editor == null || showing) return;
            showing = true;
            try { Show(value); } finally { showing = false; }
        }
        protected virtual void Show(object value)
        {
            string text = value == null ? "" : value.ToString();
            if (editor.Text != text) { editor.Text = text; if (editor is TextBox t) t.SelectionStart = text.Length; }
        }

        protected virtual void ApplyProperties()
        {
            properties.Appearance.ApplyTo(editor);
            // For an inner control that is not a text box, ReadOnly disables it here, so it greys
            // out and takes no focus; a read-only DevExpress editor keeps its normal look.
            if (editor is TextBoxBase t) t.ReadOnly = properties.ReadOnly; else editor.Enabled = !properties.ReadOnly;
        }

        public void SelectAll()
        {
            if (editor is TextBoxBase t) t.SelectAll();
            else if (editor is ComboBox c) c.SelectAll();
        }
        public new bool Focus() { return editor.Focus(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); editor.Focus(); }
    }

    public class TextEdit : BaseEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        protected override Control CreateEditorControl()
        {
            var t = new TextBox { BorderStyle = BorderStyle.FixedSingle };
            t.TextChanged += (s, e) => UserChanged(t.Text);
            return t;
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (editor is TextBox t)
            {
                t.PasswordChar = Properties.PasswordChar;
                t.CharacterCasing = Properties.CharacterCasing;
            }
        }
    }

    public class MemoEdit : TextEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        protected override Control CreateEditorControl()
        {
            var t = (TextBox)base.CreateEditorControl();
            t.Multiline = true; t.AcceptsReturn = true; t.ScrollBars = ScrollBars.Vertical;
            return t;
        }
    }

    /// <summary>A text editor with clickable buttons (Properties.Buttons) beside the text.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly List<Label> buttons = new List<Label>();
        protected override RepositoryItem CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (editor is TextBox t)
            {
                t.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
                t.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            }
            var list = Properties.Buttons;
            while (buttons.Count < list.Count)
            {
                int index = buttons.Count;
                // A label drawn as a flat button: Mono's Button drops text taller than its inner area.
                var b = new Label { BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
                b.Click += (s, e) =>
                {
                    Properties.Buttons[index].RaiseClick();
                    Properties.RaiseButtonClick(this);
                };
                buttons.Add(b);
                Controls.Add(b);
            }
            for (int i = 0; i < list.Count; i++)
            {
                EditorButton eb = list[i];
                Label b = buttons[i];
                b.Font = eb.Appearance.Options.UseFont && eb.Appearance.Font != null ? eb.Appearance.Font : editor.Font;
                if (eb.Appearance.Options.UseForeColor) b.ForeColor = eb.Appearance.ForeColor;
                b.Text = eb.DisplayText;
                b.Image = eb.Image;
                b.Enabled = eb.Enabled;
                b.Visible = eb.Visible;
                b.Dock = eb.IsLeft ? DockStyle.Left : DockStyle.Right;
                b.BorderStyle = eb.IsLeft && eb.Kind == ButtonPredefines.Glyph ? BorderStyle.None : BorderStyle.FixedSingle;
                int w = TextRenderer.MeasureText(b.Text, b.Font).Width + 12 + (eb.Image != null ? eb.Image.Width : 0);
                b.Width = Math.Max(w, 24);
            }
        }
    }

    public class ComboBoxEdit : ButtonEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        protected override Control CreateEditorControl()
        {
            var c = new ComboBox();
            EventHandler changed = (s, e) => UserChanged(c.SelectedIndex >= 0 && Equals(c.SelectedItem?.ToString(), c.Text) ? c.SelectedItem : c.Text);
            c.SelectedIndexChanged += changed;
            c.TextChanged += changed;
            return c;
        }
        protected override void ApplyProperties()
        {
            var c = (ComboBox)editor;
            c.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            var items = new object[Properties.Items.Count];
            Properties.Items.CopyTo(items, 0);
            c.Items.Clear();
            c.Items.AddRange(items);
            base.ApplyProperties();
            ShowValue();
        }
        protected override void Show(object value)
        {
            var c = (ComboBox)editor;
            int i = value == null ? -1 : c.Items.IndexOf(value);
            if (c.SelectedIndex != i) c.SelectedIndex = i;
            // With a drop-down list, a value that is not among the items is still kept as
            // EditValue but shows as empty here, whereas DevExpress still shows its text.
            if (c.DropDownStyle == ComboBoxStyle.DropDown) base.Show(value);
        }
    }

    /// <summary>A text box taking a date typed in the display format, and a button dropping down a month calendar.</summary>
    public class DateEdit : ButtonEdit
    {
        public DateEdit()
        {
            var b = new Label { Text = "▼", Dock = DockStyle.Right, Width = 20, BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            var c = new MonthCalendar { MaxSelectionCount = 1 };
            var drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(new ToolStripControlHost(c));
            c.DateSelected += (s, e) => { drop.Close(); UserChanged(c.SelectionStart.Date); };
            b.Click += (s, e) =>
            {
                if (Properties.ReadOnly) return;
                if (EditValue is DateTime d) c.SetDate(d);
                drop.Show(this, 0, Height);
            };
            Disposed += (s, e) => drop.Dispose();
            Controls.Add(b);
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemDateEdit(); }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        protected override Control CreateEditorControl()
        {
            var t = new TextBox { BorderStyle = BorderStyle.FixedSingle };
            // Text that is not yet a whole date leaves the value alone; leaving the box shows the value again.
            t.TextChanged += (s, e) =>
            {
                if (t.Text.Length == 0) UserChanged(null);
                else if (DateTime.TryParseExact(t.Text, Format, null, System.Globalization.DateTimeStyles.None, out DateTime d)) UserChanged(d);
            };
            t.Leave += (s, e) => ShowValue();
            return t;
        }
        protected override object ConvertValue(object value)
        {
            if (value is string s) return DateTime.TryParse(s, out DateTime d) ? (object)d : null;
            return value == null || value is DBNull ? null : (object)Convert.ToDateTime(value);
        }
        /// <summary>
        /// With no DisplayFormat string, the date is shown and typed as yyyy-MM-dd here, whereas
        /// DevExpress falls back to the current culture's short date pattern.
        /// </summary>
        private string Format { get { return Properties.DisplayFormat.FormatString.Length > 0 ? Properties.DisplayFormat.FormatString : "yyyy-MM-dd"; } }
        protected override string DisplayText { get { return EditValue is DateTime d ? d.ToString(Format) : ""; } }
        protected override void ApplyProperties() { base.ApplyProperties(); ShowValue(); }
        protected override void Show(object value) { base.Show(value is DateTime d ? d.ToString(Format) : null); }
    }

    /// <summary>A right-aligned text box whose text, when it is a number, is the decimal value; leaving the box shows the value again.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit() { EditValue = 0m; }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemSpinEdit(); }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        public decimal Value { get { return EditValue is decimal d ? d : 0m; } set { EditValue = value; } }
        /// <summary>
        /// No up and down spin buttons are added and the arrow keys do not step the value here,
        /// unlike the DevExpress SpinEdit; only typed text or code sets it.
        /// </summary>
        protected override Control CreateEditorControl()
        {
            var t = new TextBox { BorderStyle = BorderStyle.FixedSingle, TextAlign = HorizontalAlignment.Right };
            t.TextChanged += (s, e) => { if (decimal.TryParse(t.Text, out decimal d)) UserChanged(d); };
            t.Leave += (s, e) => ShowValue();
            return t;
        }
        protected override object ConvertValue(object value)
        {
            if (value == null || value is DBNull) return 0m;
            return value is string s ? (decimal.TryParse(s, out decimal d) ? d : 0m) : Convert.ToDecimal(value);
        }
    }

    public class CheckEdit : BaseEdit
    {
        public CheckEdit() { EditValue = false; }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public bool Checked { get { return EditValue is bool b && b; } set { EditValue = value; } }
        public override string Text { get { return Properties.Caption; } set { if (Properties != null) Properties.Caption = value; } }
        protected override Control CreateEditorControl()
        {
            var c = new CheckBox { BackColor = Color.Transparent };
            c.CheckedChanged += (s, e) => UserChanged(c.Checked);
            return c;
        }
        /// <summary>
        /// Null and DBNull both become false here, so the editor has no grayed third state, whereas
        /// the DevExpress CheckEdit shows one for such values when Properties.AllowGrayed is set.
        /// </summary>
        protected override object ConvertValue(object value) { return value != null && !(value is DBNull) && Convert.ToBoolean(value); }
        protected override void ApplyProperties() { base.ApplyProperties(); editor.Text = Properties.Caption; }
        protected override void Show(object value) { ((CheckBox)editor).Checked = value is bool b && b; }
    }

    public class PictureEdit : BaseEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemPictureEdit(); }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
        protected override Control CreateEditorControl() { return new PictureBox { BackColor = Color.Transparent }; }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ((PictureBox)editor).SizeMode = Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
        }
        /// <summary>
        /// Only an Image value is shown; any other value, such as a byte array, leaves the box
        /// empty here, whereas the DevExpress PictureEdit also shows an image stored as bytes.
        /// </summary>
        protected override void Show(object value) { ((PictureBox)editor).Image = value as Image; }
    }

    /// <summary>Radio buttons, one per Properties.Items entry; EditValue is the chosen item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public int SelectedIndex
        {
            get { for (int i = 0; i < Properties.Items.Count; i++) if (Equals(Properties.Items[i].Value, EditValue)) return i; return -1; }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }
        protected override string DisplayText { get { int i = SelectedIndex; return i < 0 ? "" : Properties.Items[i].Description; } }
        protected override Control CreateEditorControl() { return new FlowLayoutPanel { WrapContents = false, BackColor = Color.Transparent }; }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var panel = (FlowLayoutPanel)editor;
            panel.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
            panel.Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                var r = new RadioButton { Text = item.Description, AutoSize = true, Tag = item, BackColor = Color.Transparent };
                r.CheckedChanged += (s, e) => { if (r.Checked) UserChanged(((RadioGroupItem)r.Tag).Value); };
                panel.Controls.Add(r);
            }
            ShowValue();
        }
        protected override void Show(object value)
        {
            foreach (RadioButton r in editor.Controls) r.Checked = Equals(((RadioGroupItem)r.Tag).Value, value);
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Shows an error icon beside an editor, its message as the icon's tool tip.</summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly List<Control> controls = new List<Control>();
        public DXErrorProvider(IContainer container) { container?.Add(this); }
        public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }
        public void SetError(Control control, string errorText)
        {
            if (!controls.Contains(control)) controls.Add(control);
            provider.SetIconPadding(control, 2);
            provider.SetError(control, errorText ?? "");
        }
        public string GetError(Control control) { return provider.GetError(control); }
        public void ClearErrors() { foreach (var c in controls) provider.SetError(c, ""); controls.Clear(); }
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Filtering
{
    /// <summary>Placeholder: the namespace is only imported.</summary>
    public class FilterControl : Control { }
}
