// Stand-in for DevExpress.XtraVerticalGrid.PropertyGridControl (see README): only the members this project's code calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>Appearances of the grid's rows.</summary>
    public class VGridAppearanceCollection
    {
        public VGridAppearanceCollection()
        {
            this.Category = new AppearanceObject();
            this.ReadOnlyRow = new AppearanceObject();
        }

        public AppearanceObject Category { get; private set; }

        public AppearanceObject ReadOnlyRow { get; private set; }
    }

    /// <summary>
    /// A painted two-column grid (caption, value) of the SelectedObject's properties named by the rows' FieldName.
    /// A click on a value cell (or Enter / F2 on the focused row) places the row's editor over the cell; the
    /// user's edit raises CellValueChanging, is written back by reflection and raises CellValueChanged.
    /// </summary>
    public class PropertyGridControl : ScrollableControl, ISupportInitialize
    {
        private readonly RepositoryItem _textEdit = new RepositoryItem();
        private object _selectedObject;
        private BaseRow _focusedRow;

        public PropertyGridControl()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.AutoScroll = true;
            this.BackColor = SystemColors.Window;
            this.Rows = new VGridRows();
            this.RowsIterator = new VGridRowsIterator(this.Rows);
            this.Appearance = new VGridAppearanceCollection();
            this.RepositoryItems = new RepositoryItemCollection();
            this.DefaultEditors = new Dictionary<Type, RepositoryItem>();
        }

        public event CellValueChangedEventHandler CellValueChanging;

        public event CellValueChangedEventHandler CellValueChanged;

        public event CustomDrawRowValueCellEventHandler CustomDrawRowValueCell;

        public VGridRows Rows { get; private set; }

        public VGridRowsIterator RowsIterator { get; private set; }

        public VGridAppearanceCollection Appearance { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        /// <summary>Editors by property type for rows without RowEdit (enums get a combo of their values).</summary>
        public Dictionary<Type, RepositoryItem> DefaultEditors { get; private set; }

        /// <summary>
        /// Stored but never read in this stub. In DevExpress this property decides when the buttons
        /// of in-place editors are shown; here buttons appear only inside an open editor.
        /// </summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>The open editing control, or null.</summary>
        public Control ActiveEditor { get; private set; }

        public object SelectedObject
        {
            get
            {
                return _selectedObject;
            }

            set
            {
                this.CloseEditor();
                _selectedObject = value;
                this.Invalidate();
            }
        }

        public BaseRow FocusedRow
        {
            get
            {
                return _focusedRow;
            }

            set
            {
                this.CloseEditor();
                _focusedRow = value;
                this.Invalidate();
            }
        }

        private int RowHeight
        {
            get { return this.Font.Height + 8; }
        }

        private int CaptionWidth
        {
            get { return this.InnerWidth * 2 / 5; }
        }

        /// <summary>Width inside the scroll bar (Mono's ClientSize includes it).</summary>
        private int InnerWidth
        {
            get { return Math.Min(this.ClientSize.Width, this.DisplayRectangle.Width); }
        }

        /// <summary>
        /// BeginInit and EndInit are empty in this stub, so every change repaints at once. The real
        /// control defers layout and painting until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Re-reads the values from the selected object.</summary>
        public void UpdateData()
        {
            this.Invalidate();
        }

        /// <summary>Opens the focused row's editor over its value cell.</summary>
        public void ShowEditor()
        {
            this.CloseEditor();
            BaseRow row = _focusedRow;
            PropertyInfo property = this.Property(row);
            int index = this.VisibleRows().IndexOf(row);
            if (!(row is EditorRow) || property == null || index < 0)
            {
                return;
            }

            object target = _selectedObject;
            RepositoryItem item = this.EditorFor(row, property);
            if (row.Properties.ReadOnly && !(item is RepositoryItemButtonEdit))
            {
                return;
            }

            Control editor = item.CreateEditor(property.GetValue(target, null), v => this.SetValue(row, property, target, v));
            if (editor == null)
            {
                return;
            }

            editor.Bounds = new Rectangle(this.CaptionWidth, index * this.RowHeight + this.AutoScrollPosition.Y, this.InnerWidth - this.CaptionWidth, this.RowHeight);
            this.Controls.Add(editor);
            editor.Leave += (s, e) =>
            {
                if (this.ActiveEditor == editor)
                {
                    this.CloseEditor();
                }
            };
            this.ActiveEditor = editor;
            editor.Focus();
        }

        /// <summary>Removes the open editor.</summary>
        public void CloseEditor()
        {
            Control editor = this.ActiveEditor;
            if (editor == null)
            {
                return;
            }

            this.ActiveEditor = null;
            this.Controls.Remove(editor);
            if (this.IsHandleCreated)
            {
                this.BeginInvoke((Action)editor.Dispose);
            }
            else
            {
                editor.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            List<BaseRow> rows = this.VisibleRows();
            int h = this.RowHeight, captionWidth = this.CaptionWidth, width = this.InnerWidth;
            if (this.AutoScrollMinSize.Height != rows.Count * h)
            {
                this.AutoScrollMinSize = new Size(0, rows.Count * h);
            }

            Graphics g = e.Graphics;
            for (int i = 0; i < rows.Count; i++)
            {
                BaseRow row = rows[i];
                int y = i * h + this.AutoScrollPosition.Y;
                var caption = new Rectangle(this.Rows.Contains(row) ? 4 : 16, y, captionWidth - (this.Rows.Contains(row) ? 4 : 16), h);
                bool focused = row == _focusedRow;
                if (row is CategoryRow)
                {
                    g.FillRectangle(focused ? SystemBrushes.Highlight : SystemBrushes.Control, 0, y, width, h);
                    Font font = this.Appearance.Category.Options.UseFont ? this.Appearance.Category.Font : this.Font;
                    TextRenderer.DrawText(g, row.Properties.Caption, font, new Rectangle(4, y, width, h), focused ? SystemColors.HighlightText : this.ForeColor, TextFormatFlags.VerticalCenter);
                    continue;
                }

                g.FillRectangle(SystemBrushes.Control, 0, y, caption.X, h);
                if (focused)
                {
                    g.FillRectangle(SystemBrushes.Highlight, caption);
                }

                TextRenderer.DrawText(g, row.Properties.Caption, this.Font, caption, focused ? SystemColors.HighlightText : this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                PropertyInfo property = this.Property(row);
                if (property != null)
                {
                    object value = property.GetValue(_selectedObject, null);
                    RepositoryItem item = this.EditorFor(row, property);
                    var args = new CustomDrawRowValueCellEventArgs(row, item.GetDisplayText(value));
                    if (this.CustomDrawRowValueCell != null)
                    {
                        this.CustomDrawRowValueCell(this, args);
                    }

                    Color fore = row.Properties.ReadOnly && this.Appearance.ReadOnlyRow.Options.UseForeColor ? this.Appearance.ReadOnlyRow.ForeColor : this.ForeColor;
                    item.DrawValue(g, new Rectangle(captionWidth + 2, y + 1, width - captionWidth - 3, h - 2), value, args.CellText, this.Font, fore);
                }

                g.DrawLine(SystemPens.ControlLight, 0, y + h - 1, width, y + h - 1);
                g.DrawLine(SystemPens.ControlLight, captionWidth, y, captionWidth, y + h);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
            List<BaseRow> rows = this.VisibleRows();
            int index = (e.Y - this.AutoScrollPosition.Y) / this.RowHeight;
            if (index >= rows.Count)
            {
                return;
            }

            this.FocusedRow = rows[index];
            if (e.X < this.CaptionWidth)
            {
                return;
            }

            this.ShowEditor();

            // The click that opened the editor also reaches the editor's button or check box under the mouse.
            Control target = this.ActiveEditor, child;
            Point screen = this.PointToScreen(e.Location);
            while (target != null && (child = target.GetChildAtPoint(target.PointToClient(screen))) != null)
            {
                target = child;
            }

            if (target is CheckBox)
            {
                ((CheckBox)target).Checked = !((CheckBox)target).Checked;
            }
            else if (target is Button)
            {
                ((Button)target).PerformClick();
            }
            else if (target is ComboBox)
            {
                ((ComboBox)target).DroppedDown = true;
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            List<BaseRow> rows = this.VisibleRows();
            int index = rows.IndexOf(_focusedRow) + (e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.Up ? -1 : 0);
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2)
            {
                this.ShowEditor();
            }
            else if (index >= 0 && index < rows.Count)
            {
                this.FocusedRow = rows[index];
            }
        }

        protected override void OnResize(EventArgs e)
        {
            this.CloseEditor();
            base.OnResize(e);
        }

        private List<BaseRow> VisibleRows()
        {
            // Lists only top-level rows and their direct visible children, with every category
            // always expanded. The real grid shows deeper levels and lets the user collapse rows.
            return this.Rows.Where(r => r.Visible).SelectMany(r => new[] { r }.Concat(r.ChildRows.Where(c => c.Visible))).ToList();
        }

        private PropertyInfo Property(BaseRow row)
        {
            return _selectedObject == null || row == null || row.Properties.FieldName == null ? null : _selectedObject.GetType().GetProperty(row.Properties.FieldName);
        }

        private RepositoryItem EditorFor(BaseRow row, PropertyInfo property)
        {
            RepositoryItem item;
            if (row.Properties.RowEdit != null)
            {
                return row.Properties.RowEdit;
            }

            if (this.DefaultEditors.TryGetValue(property.PropertyType, out item))
            {
                return item;
            }

            return property.PropertyType.IsEnum ? new RepositoryItemComboBox() : _textEdit;
        }

        private void SetValue(BaseRow row, PropertyInfo property, object target, object value)
        {
            if (row.Properties.ReadOnly)
            {
                return;
            }

            try
            {
                if (value != null && !property.PropertyType.IsInstanceOfType(value))
                {
                    value = value is string ? TypeDescriptor.GetConverter(property.PropertyType).ConvertFromString((string)value) : Convert.ChangeType(value, property.PropertyType);
                }
            }
            catch (Exception)
            {
                // Text that is no value of the property's type is dropped; the cell keeps showing the old value.
                this.Invalidate();
                return;
            }

            if (Equals(value, property.GetValue(target, null)))
            {
                return;
            }

            if (this.CellValueChanging != null)
            {
                this.CellValueChanging(this, new CellValueChangedEventArgs(row, value));
            }

            property.SetValue(target, value, null);
            if (this.CellValueChanged != null)
            {
                this.CellValueChanged(this, new CellValueChangedEventArgs(row, value));
            }

            this.Invalidate();
        }
    }
}
