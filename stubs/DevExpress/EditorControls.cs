// Stand-in for DevExpress.XtraEditors.Controls (DevExpress WinForms 16.1): editor buttons, item collections, change events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Delete, Glyph }
    public enum BorderStyles { Default, NoBorder }
    public enum CameraMenuItemVisibility { Auto }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum PictureSizeMode { Clip, Zoom }

    /// <summary>Raised before an editor takes a new value (no caller cancels or reads it).</summary>
    public class ChangingEventArgs : CancelEventArgs { }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class EditorButton
    {
        private string caption = "";
        private bool enabled = true, visible = true, isLeft;
        private ButtonPredefines kind;
        private Image image;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { this.kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation,
            Image image, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed,
            AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, "", shortcut, appearance, appearanceHovered,
                  appearancePressed, appearanceDisabled, toolTip, tag, superTip, enableImageTransparency) { }
        /// <summary>
        /// Keeps only the kind, caption, enabled and visible flags, side, image and appearance; the
        /// width, image location, image URI, shortcut, tool tip, tag, super tip, transparency flag
        /// and the hovered, pressed and disabled appearances are dropped here, whereas DevExpress
        /// keeps them as button properties.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation,
            Image image, string imageUri, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered,
            AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip,
            bool enableImageTransparency)
        {
            this.kind = kind; this.caption = caption ?? ""; this.enabled = enabled; this.visible = visible;
            this.isLeft = isLeft; this.image = image; Appearance = appearance ?? new AppearanceObject();
        }

        public ButtonPredefines Kind { get { return kind; } set { kind = value; OnChanged(); } }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public bool IsLeft { get { return isLeft; } set { isLeft = value; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public AppearanceObject Appearance { get; private set; } = new AppearanceObject();
        public event EventHandler Click;
        internal event EventHandler Changed;
        private void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }

        /// <summary>Text shown on the button: the caption, or a sign for the predefined kinds.</summary>
        internal string DisplayText
        {
            get
            {
                if (caption.Length > 0 || image != null) return caption;
                return kind == ButtonPredefines.Ellipsis ? "…" : kind == ButtonPredefines.Delete ? "×" : "";
            }
        }
    }

    /// <summary>A list that tells its owner when it changes.</summary>
    public class NotifyingCollection<T> : System.Collections.ObjectModel.Collection<T>
    {
        public event EventHandler Changed;
        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        public void AddRange(IEnumerable<T> items) { foreach (var i in items) Add(i); }
        /// <summary>
        /// Only insertion raises Changed here, and removing, replacing or clearing items raises
        /// nothing, unlike the DevExpress collections, which report those changes too.
        /// </summary>
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
    }

    public class EditorButtonCollection : NotifyingCollection<EditorButton>
    {
        protected override void InsertItem(int index, EditorButton item) { item.Changed += (s, e) => OnChanged(); base.InsertItem(index, item); }
    }

    public class ComboBoxItemCollection : NotifyingCollection<object> { }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class RadioGroupItemCollection : NotifyingCollection<RadioGroupItem> { }
}
