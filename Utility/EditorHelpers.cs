/*
 * Builds the captioned editors of query and edit panels, loads them from and saves them to
 * DataRows, and checks them for empty input. EditorCreateHelper places a right-aligned label and
 * an editor side by side in a given cell. It names the editor after the upper-cased field, names
 * the label "label" plus that name, and records the editor in the caller's dictionary.
 * EditorHelper later finds the editors among each panel's direct children and matches their Name
 * against the row's column names to copy values in either direction. ValidateHelper reads the
 * caption back from that label, or from a ButtonEdit's first button, to word its empty-field
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Utility
{
    public delegate void EditorActionDelegate();
    public delegate void EditorActionDelegate2();

    /// <summary>A button in a grid row: its caption, image and what it does to the focused row.</summary>
    public class EditorAction
    {
        public string actionName;
        public Image actionImage;
        /// <summary>
        /// Called with no arguments, so the action must read the view's focused row itself.
        /// </summary>
        public EditorActionDelegate actionDelegate;
    }

    /// <summary>Creates a captioned editor in a cell of a query/edit panel; Name and dictionary key are the upper-cased field.</summary>
    public static class EditorCreateHelper
    {
        /// <summary>
        /// Pixel width of the caption label; the editor starts this far right of the cell's left
        /// edge.
        /// </summary>
        const int LabelWidth = 70;

        static T Create<T>(T edit, string field, string caption, Rectangle cell, Control panel, Dictionary<string, BaseEdit> dict, bool readOnly) where T : BaseEdit
        {
            string name = field.ToUpper();
            edit.Name = name;
            edit.Properties.ReadOnly = readOnly;
            // For example, a 200-wide cell gives a 130-wide editor at X+70, and a 60-wide cell is
            // floored to 20. A MemoEdit fills the cell's height, while other editors keep their
            // own height.
            edit.Bounds = new Rectangle(cell.X + LabelWidth, cell.Y, Math.Max(cell.Width - LabelWidth, 20), edit is MemoEdit ? cell.Height : edit.Height);
            Label label = new Label { Name = "label" + name, Text = caption, AutoSize = false, TextAlign = ContentAlignment.MiddleRight };
            // A memo's label stays 21 high, so its caption lines up with the memo's first line
            // rather than its middle.
            label.Bounds = new Rectangle(cell.X, cell.Y, LabelWidth, edit is MemoEdit ? 21 : edit.Height);
            panel.Controls.Add(label);
            panel.Controls.Add(edit);
            // The indexer replaces an earlier entry for the same field instead of throwing,
            // although both sets of controls stay in the panel.
            dict[name] = edit;
            return edit;
        }

        public static DateEdit CreateDateEdit(string field, string caption, Rectangle cell, Control panel, Dictionary<string, BaseEdit> dict, bool readOnly = false, string format = "yyyy-MM-dd")
        {
            DateEdit edit = new DateEdit();
            // Display and edit formats are set alike, so typed and shown dates agree.
            edit.Properties.DisplayFormat.FormatString = format;
            edit.Properties.EditFormat.FormatString = format;
            return Create(edit, field, caption, cell, panel, dict, readOnly);
        }

        public static TextEdit CreateTextEdit(string field, string caption, Rectangle cell, Control panel, Dictionary<string, BaseEdit> dict, bool readOnly = false, CharacterCasing casing = CharacterCasing.Normal)
        {
            TextEdit edit = new TextEdit();
            edit.Properties.CharacterCasing = casing;
            return Create(edit, field, caption, cell, panel, dict, readOnly);
        }

        /// <summary>value: the starting value (1 for discount and quantity).</summary>
        public static SpinEdit CreateSpinEdit(string field, string caption, Rectangle cell, Control panel, Dictionary<string, BaseEdit> dict, bool readOnly = false, decimal value = 0)
        {
            SpinEdit edit = new SpinEdit();
            // This start value stays when SetPanelEditValue later meets a DBNull column, because
            // that column is skipped.
            edit.EditValue = value;
            return Create(edit, field, caption, cell, panel, dict, readOnly);
        }

        public static MemoEdit CreateMemoEdit(string field, string caption, Rectangle cell, Control panel, Dictionary<string, BaseEdit> dict, bool readOnly = false)
        {
            return Create(new MemoEdit(), field, caption, cell, panel, dict, readOnly);
        }

        public static ComboBoxEdit CreateComboBoxEdit(string field, string caption, Rectangle cell, Control panel, Dictionary<string, BaseEdit> dict, bool readOnly = false)
        {
            ComboBoxEdit edit = new ComboBoxEdit();
            // Items can only be picked from the list, not typed.
            edit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            return Create(edit, field, caption, cell, panel, dict, readOnly);
        }

        public static RepositoryItemSpinEdit CreateRepositoryItemSpinEdit(GridColumn column)
        {
            RepositoryItemSpinEdit item = new RepositoryItemSpinEdit();
            // The item is attached here, so callers only configure the returned item.
            column.ColumnEdit = item;
            return item;
        }

        public static RepositoryItemMemoEdit CreateRepositoryItemMemoEdit(GridColumn column)
        {
            RepositoryItemMemoEdit item = new RepositoryItemMemoEdit();
            column.ColumnEdit = item;
            return item;
        }
    }

    public static class EditorHelper
    {
        /// <summary>Field name of the unbound column holding the row action button.</summary>
        public const string ActionField = "ACTION";

        /// <summary>Shows the caption as a label on the left of the edit (its first button).</summary>
        public static void SetButtonEditCaption(ButtonEdit edit, string caption)
        {
            EditorButton button = edit.Properties.Buttons[0];
            // Turns the first button into a left-side glyph showing the caption, which
            // ValidateHelper.Caption reads back first.
            button.Kind = ButtonPredefines.Glyph;
            button.IsLeft = true;
            button.Caption = caption;
        }

        /// <summary>Adds a fixed button column; clicking it runs the action on the focused row.</summary>
        public static GridColumn CreateActionRepositoryItemButtonEdit(GridView view, bool b, EditorAction action)
        {
            // The cell shows only the button, with no text box.
            RepositoryItemButtonEdit item = new RepositoryItemButtonEdit { TextEditStyle = TextEditStyles.HideTextEditor };
            item.Buttons.Add(new EditorButton(ButtonPredefines.Glyph) { Caption = action.actionName, Image = action.actionImage });
            // Any button click in the column runs the same delegate, which gets no row or sender.
            item.ButtonClick += (sender, e) => action.actionDelegate();
            // An unbound Object column that is fixed at the left and 60 wide; editing is allowed
            // so the button can be clicked.
            GridColumn column = GridColumnHelper.CreateColumn(view, ActionField, action.actionName, 60, true, UnboundColumnType.Object, DefaultBoolean.True, FixedStyle.Left);
            column.ColumnEdit = item;
            return column;
        }

        static IEnumerable<BaseEdit> Edits(Control[] panels)
        {
            // Only direct children are searched, so editors nested in inner containers are
            // skipped.
            foreach (Control panel in panels)
                foreach (Control c in panel.Controls)
                    if (c is BaseEdit) yield return (BaseEdit)c;
        }

        public static void SetPanelReadOnly(bool readOnly, params Control[] panels)
        {
            foreach (BaseEdit edit in Edits(panels)) edit.Properties.ReadOnly = readOnly;
        }

        /// <summary>Editors named like a column of the row show its value (null values leave the editor's start value).</summary>
        public static void SetPanelEditValue(DataRow row, params Control[] panels)
        {
            foreach (BaseEdit edit in Edits(panels))
                if (row.Table.Columns.Contains(edit.Name) && row[edit.Name] != DBNull.Value) edit.EditValue = row[edit.Name];
        }

        /// <summary>Writes the editors' values back into the row's same-named columns; empty is DBNull.</summary>
        public static void GetPanelEditValue(DataRow row, params Control[] panels)
        {
            foreach (BaseEdit edit in Edits(panels))
            {
                if (!row.Table.Columns.Contains(edit.Name)) continue;
                object value = edit.EditValue;
                // Whitespace-only text such as "  " is stored as DBNull; non-string values such as
                // 0 are stored as they are.
                if (value == null || (value is string && ((string)value).Trim().Length == 0)) value = DBNull.Value;
                // Writes only values that differ, so untouched fields are not reassigned. For
                // example, DBNull against DBNull, or a boxed 1m against 1.00m, counts as equal.
                if (!Equals(row[edit.Name], value)) row[edit.Name] = value;
            }
        }
    }

    public static class ValidateHelper
    {
        static string Caption(BaseEdit edit)
        {
            ButtonEdit buttonEdit = edit as ButtonEdit;
            // A ButtonEdit's caption is preferred, with any trailing full-width or ASCII colon
            // removed, so "客户：" gives "客户".
            if (buttonEdit != null && buttonEdit.Properties.Buttons.Count > 0 && buttonEdit.Properties.Buttons[0].Caption.Length > 0)
                return buttonEdit.Properties.Buttons[0].Caption.TrimEnd('：', ':');
            // Otherwise the label that Create put in the same parent is used; without one, the
            // editor's Name serves as the caption.
            Control label = edit.Parent == null ? null : edit.Parent.Controls["label" + edit.Name];
            return label == null ? edit.Name : label.Text;
        }

        /// <summary>True when one of the editors is empty: tells which and focuses it.</summary>
        public static bool ValidateEditNull(params BaseEdit[] edits)
        {
            foreach (BaseEdit edit in edits)
            {
                // string.Concat turns null into "", so null and blank values count as empty, while
                // a numeric 0 gives "0" and passes.
                if (string.Concat(edit.EditValue).Trim().Length > 0) continue;
                MessageBoxHelper.ShowInformation(Caption(edit) + "不能为空", "消息");
                edit.Focus();
                // Stops at the first empty editor, so only one message is shown per call.
                return true;
            }
            return false;
        }

        /// <summary>The trimmed text; when empty sets the error beside the editor, focuses it and returns null.</summary>
        public static string ValidateEditNullError(DXErrorProvider errorProvider, BaseEdit edit)
        {
            // Checks Text rather than EditValue, so the displayed text decides.
            string text = edit.Text.Trim();
            if (text.Length > 0) return text;
            errorProvider.SetError(edit, Caption(edit) + "不能为空");
            edit.Focus();
            return null;
        }
    }
}
