// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms 16.1): the editors' settings objects ("Properties"),
// also used as grid column editors. Each can make the editor it describes (CreateEditor).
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
        public virtual BaseEdit CreateEditor() { return new TextEdit(this); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { OnChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char passwordChar;
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }
        private System.Windows.Forms.CharacterCasing casing;
        public int MaxLength { get; set; }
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
        public event ButtonPressedEventHandler ButtonClick;
        protected internal void RaiseButtonClick(object sender, EditorButton button) { ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button)); }
        public override BaseEdit CreateEditor() { return new ButtonEdit(this); }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override BaseEdit CreateEditor() { return new MemoEdit(this); }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue, maxValue, increment = 1;
        private bool isFloatValue = true;
        public decimal MinValue { get { return minValue; } set { minValue = value; OnChanged(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnChanged(); } }
        public decimal Increment { get { return increment; } set { increment = value; OnChanged(); } }
        public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; OnChanged(); } }
        public override BaseEdit CreateEditor() { return new SpinEdit(this); }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(); Items.Changed += (s, e) => OnChanged(); }
        public ComboBoxItemCollection Items { get; private set; }
        public override BaseEdit CreateEditor() { return new ComboBoxEdit(this); }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public override BaseEdit CreateEditor() { return new DateEdit(this); }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode;
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnChanged(); } }
        public double ZoomAccelerationFactor { get; set; }
        public override BaseEdit CreateEditor() { return new PictureEdit(this); }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private BorderStyles borderStyle;
        public RepositoryItemRadioGroup() { Items = new RadioGroupItemCollection(); Items.Changed += (s, e) => OnChanged(); }
        public RadioGroupItemCollection Items { get; private set; }
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
        public override BaseEdit CreateEditor() { return new RadioGroup(this); }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "";
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public override BaseEdit CreateEditor() { return new CheckEdit(this); }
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
