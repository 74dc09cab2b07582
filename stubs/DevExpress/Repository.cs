// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms 16.1): the editors' settings objects ("Properties"),
// also used as grid column editors.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        public RepositoryItem() { Appearance = new AppearanceObject(); Appearance.Changed += (s, e) => OnChanged(); }
        public AppearanceObject Appearance { get; private set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        /// <summary>Raised when a setting changes, so the owning editor redraws itself.</summary>
        public event EventHandler Changed;
        protected internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { OnChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char passwordChar;
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }
        private System.Windows.Forms.CharacterCasing casing;
        public System.Windows.Forms.CharacterCasing CharacterCasing { get { return casing; } set { casing = value; OnChanged(); } }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Changed += (s, e) => OnChanged();
        }
        public EditorButtonCollection Buttons { get; private set; }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }
        public event EventHandler ButtonClick;
        protected internal void RaiseButtonClick(object sender) { ButtonClick?.Invoke(sender, EventArgs.Empty); }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    /// <summary>
    /// This stub has none of DevExpress's spin settings such as MinValue, MaxValue and Increment,
    /// so no range or step can be set.
    /// </summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(); Items.Changed += (s, e) => OnChanged(); }
        public ComboBoxItemCollection Items { get; private set; }
    }

    /// <summary>
    /// This stub has none of DevExpress's date settings such as MinValue and MaxValue.
    /// </summary>
    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode;
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnChanged(); } }
        public double ZoomAccelerationFactor { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private BorderStyles borderStyle;
        public RepositoryItemRadioGroup() { Items = new RadioGroupItemCollection(); Items.Changed += (s, e) => OnChanged(); }
        public RadioGroupItemCollection Items { get; private set; }
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "";
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
    }

    // Lists whose shown text comes from DisplayMember of the row whose ValueMember equals the value.
    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    public class RepositoryItemSearchLookUpEdit : RepositoryItemButtonEdit
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }
}
