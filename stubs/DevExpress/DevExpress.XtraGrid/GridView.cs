// Stand-in for DevExpress.XtraGrid.Views (see README): only the members this project's code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Base of the grid's views.</summary>
    public abstract class BaseView : Component
    {
        public GridControl GridControl { get; set; }

        public string Name { get; set; }
    }

    /// <summary>Arguments of CustomUnboundColumnData: the handler fills Value (the stand-in only makes get requests).</summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }

        public object Row { get; internal set; }

        public bool IsGetData { get; internal set; }

        public object Value { get; set; }
    }

    /// <summary>Arguments of CellValueChanged: the edited column.</summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
    }

    /// <summary>Arguments of CustomDrawCell; Handled leaves the cell blank.</summary>
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }

        public GridColumn Column { get; internal set; }

        /// <summary>The cell's GridCellInfo.</summary>
        public object Cell { get; internal set; }

        public bool Handled { get; set; }
    }

    /// <summary>Arguments of CustomDrawGroupRow (the stand-in has no grouping, so it is never raised).</summary>
    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public object Info { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>A painted cell; CellButtonRect is the master row's expand button (empty hides it).</summary>
    public class GridCellInfo
    {
        public Rectangle CellButtonRect { get; set; }
    }

    /// <summary>A group row's texts.</summary>
    public class GridGroupRowInfo
    {
        public string GroupValueText { get; set; }

        public string GroupText { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>How the focused row is framed.</summary>
    public enum DrawFocusRectStyle
    {
        None,
        RowFullFocus
    }

    /// <summary>When master rows show their expand button.</summary>
    public enum DetailExpandButtonMode
    {
        Default,
        AlwaysEnabled,
        CheckAllDetails
    }

    /// <summary>Appearances of a grid view.</summary>
    public class GridViewAppearances
    {
        /// <summary>Back colour of selected rows when Options.UseBackColor (Transparent keeps the row colour).</summary>
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    /// <summary>Detail (master-detail) options.</summary>
    public class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; }

        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }

    /// <summary>View options.</summary>
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; }
    }

    /// <summary>Selection options.</summary>
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    /// <summary>Arguments of CustomRowCellEdit, raised before a cell's editor opens; the handler may clear AllowEdit.</summary>
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
    }

    /// <summary>
    /// Rows of a list data source with a column per item property; list properties are detail relations
    /// shown as expandable detail views. Values are read and written by property name on each row object.
    /// </summary>
    public class GridView : BaseView, ISupportInitialize
    {
        private static readonly RepositoryItem TextEditor = new RepositoryItem();
        private static readonly RepositoryItem CheckEditor = new RepositoryItemCheckEdit();
        private static readonly RepositoryItem ComboEditor = new RepositoryItemComboBox();
        private static readonly RepositoryItem ColorEditor = new RepositoryItemColorPickEdit();
        private static readonly RepositoryItem PictureEditor = new RepositoryItemPictureEdit { SizeMode = PictureSizeMode.Squeeze };
        private readonly Dictionary<int, GridView> _details = new Dictionary<int, GridView>();
        private readonly Dictionary<Tuple<int, GridColumn>, object> _unbound = new Dictionary<Tuple<int, GridColumn>, object>();
        private readonly HashSet<int> _selected = new HashSet<int>();
        private List<object> _rows = new List<object>();
        private object _dataSource;
        private int _focusedRowHandle = GridControl.InvalidRowHandle;

        public GridView()
        {
            this.Columns = new GridColumnCollection(this);
        }

        public event EventHandler<CustomColumnDataEventArgs> CustomUnboundColumnData;

        /// <summary>Raised when the user commits a new cell value, after it is written to the row.</summary>
        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;

        public event EventHandler<CustomRowCellEditEventArgs> CustomRowCellEdit;

        public event EventHandler<RowCellCustomDrawEventArgs> CustomDrawCell;

        /// <summary>Never raised: the stand-in does not group rows.</summary>
        public event EventHandler<RowObjectCustomDrawEventArgs> CustomDrawGroupRow
        {
            add { }
            remove { }
        }

        public GridColumnCollection Columns { get; private set; }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public int RowCount => _rows.Count;

        /// <summary>The focused row; GridControl.InvalidRowHandle when there are no rows.</summary>
        public int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set
            {
                if (value != _focusedRowHandle)
                {
                    this.CloseEditor();
                }

                _focusedRowHandle = value;
                this.Changed();
            }
        }

        /// <summary>The column whose cell ShowEditor edits.</summary>
        public GridColumn FocusedColumn { get; set; }

        /// <summary>The open cell editor, or null.</summary>
        public Control ActiveEditor { get; private set; }

        internal GridView ParentView { get; private set; }

        internal int SourceRowHandle { get; private set; }

        /// <summary>Expand buttons of the master rows as last painted.</summary>
        internal Dictionary<int, Rectangle> ButtonRects { get; } = new Dictionary<int, Rectangle>();

        /// <summary>Visible columns in display order: left-fixed ones first.</summary>
        internal List<GridColumn> VisibleColumns => this.Columns.Where(c => c.Visible).OrderBy(c => c.Fixed == FixedStyle.Left ? 0 : 1).ToList();

        public void BeginInit() { }

        public void EndInit() { }

        public int GetDataSourceRowIndex(int rowHandle) => rowHandle >= 0 && rowHandle < this.RowCount ? rowHandle : -1;

        public object GetRowCellValue(int rowHandle, string fieldName) => this.GetRowCellValue(rowHandle, this.Columns[fieldName] ?? new GridColumn { FieldName = fieldName });

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (rowHandle < 0 || rowHandle >= this.RowCount)
            {
                return null;
            }

            object row = _rows[rowHandle];
            if (column.UnboundType == UnboundColumnType.Bound)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(row)[column.FieldName];
                return property == null ? null : property.GetValue(row);
            }

            object value;
            var key = Tuple.Create(rowHandle, column);
            if (!_unbound.TryGetValue(key, out value))
            {
                var e = new CustomColumnDataEventArgs { Column = column, Row = row, IsGetData = true };
                this.CustomUnboundColumnData?.Invoke(this, e);
                _unbound[key] = value = e.Value;
            }

            return value;
        }

        public void SelectRow(int rowHandle)
        {
            // Adds the handle even when OptionsSelection.MultiSelect is false or the handle is not
            // a row of the view, and does not check it against RowCount; in DevExpress, SelectRow
            // takes effect only when multiple row selection is enabled.
            _selected.Add(rowHandle);
            this.Changed();
        }

        public void UnselectRow(int rowHandle)
        {
            _selected.Remove(rowHandle);
            this.Changed();
        }

        public bool IsRowSelected(int rowHandle) => _selected.Contains(rowHandle);

        /// <summary>Re-reads the rows of the data source (and of the open detail views).</summary>
        public void RefreshData()
        {
            this.HideEditor();
            _rows = _dataSource is IEnumerable ? ((IEnumerable)_dataSource).Cast<object>().ToList() : new List<object>();
            _unbound.Clear();
            _selected.RemoveWhere(h => h >= this.RowCount);
            foreach (int rowHandle in _details.Keys.ToList())
            {
                if (rowHandle < this.RowCount)
                {
                    _details[rowHandle].SetDataSource(this.Relation(rowHandle, 0));
                }
                else
                {
                    _details.Remove(rowHandle);
                }
            }

            if (_focusedRowHandle < 0 || _focusedRowHandle >= this.RowCount)
            {
                _focusedRowHandle = this.RowCount > 0 ? 0 : GridControl.InvalidRowHandle;
            }

            this.Changed();
        }

        public void BestFitColumns(bool applyAutoWidth)
        {
            foreach (GridColumn column in this.Columns.Where(c => c.Visible))
            {
                column.Width = column.GetBestWidth();
            }
        }

        /// <summary>The detail view of an expanded master row, else null.</summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            GridView detail;
            return relationIndex == 0 && _details.TryGetValue(rowHandle, out detail) ? detail : null;
        }

        public int GetRelationCount(int rowHandle) => this.Relations(rowHandle).Count;

        public bool IsMasterRowEmpty(int rowHandle) => this.IsMasterRowEmptyEx(rowHandle, 0);

        public bool IsMasterRowEmptyEx(int rowHandle, int relationIndex)
        {
            IList list = this.Relation(rowHandle, relationIndex);
            return list == null || list.Count == 0;
        }

        /// <summary>Opens or closes the detail view of a master row (what its expand button does).</summary>
        public void SetMasterRowExpanded(int rowHandle, bool expand)
        {
            GridView detail;
            if (_details.TryGetValue(rowHandle, out detail) && !expand)
            {
                detail.HideEditor();
                _details.Remove(rowHandle);
            }
            else if (detail == null && expand && this.GetRelationCount(rowHandle) > 0)
            {
                detail = new GridView { GridControl = this.GridControl, ParentView = this, SourceRowHandle = rowHandle };
                detail.SetDataSource(this.Relation(rowHandle, 0));
                detail.BestFitColumns(true);
                _details[rowHandle] = detail;
            }

            this.Changed();
        }

        /// <summary>Opens the editor of the focused cell when CustomRowCellEdit leaves the column editable.</summary>
        public void ShowEditor()
        {
            GridColumn column = this.FocusedColumn;
            int rowHandle = this.FocusedRowHandle;
            this.GridControl.CloseEditors();
            if (column == null || rowHandle < 0 || rowHandle >= this.RowCount)
            {
                return;
            }

            this.CustomRowCellEdit?.Invoke(this, new CustomRowCellEditEventArgs { Column = column });
            if (!column.OptionsColumn.AllowEdit)
            {
                return;
            }

            Control editor = null;
            editor = this.EditorFor(rowHandle, column).CreateEditor(this.GetRowCellValue(rowHandle, column), v => this.Post(rowHandle, column, v, editor));
            if (editor == null)
            {
                return;
            }

            editor.Bounds = this.GridControl.CellBounds(this, rowHandle, column);
            this.ActiveEditor = editor;
            this.GridControl.Controls.Add(editor);
            editor.Focus();
        }

        /// <summary>Commits the open editor (it commits when it loses focus) and closes it.</summary>
        public void CloseEditor()
        {
            if (this.ActiveEditor != null && this.ActiveEditor.ContainsFocus)
            {
                this.GridControl.Focus();
            }

            this.HideEditor();
        }

        /// <summary>Closes the open editor without committing it.</summary>
        public void HideEditor()
        {
            Control editor = this.ActiveEditor;
            if (editor != null)
            {
                this.ActiveEditor = null;
                this.GridControl.Controls.Remove(editor);
                editor.Dispose();
            }
        }

        internal IEnumerable<GridView> Details => _details.Values;

        internal void Changed()
        {
            if (this.GridControl != null && this.GridControl.MainView != null)
            {
                this.GridControl.LayoutChanged();
            }
        }

        internal void SetDataSource(object dataSource)
        {
            if (dataSource != _dataSource)
            {
                _details.Clear();
            }

            _dataSource = dataSource;
            Type type = dataSource == null ? null : dataSource.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            if (this.Columns.Count == 0 && type != null)
            {
                IEnumerable<PropertyDescriptor> properties = new[] { type }.Concat(type.GetInterfaces())
                    .SelectMany(t => TypeDescriptor.GetProperties(t).Cast<PropertyDescriptor>());
                foreach (PropertyDescriptor property in properties.Where(p => !IsRelation(p) && this.Columns[p.Name] == null))
                {
                    this.Columns.AddVisible(property.Name);
                }
            }

            this.RefreshData();
        }

        /// <summary>The editor that paints and edits a cell: ColumnEdit, else one chosen by the value type.</summary>
        internal RepositoryItem EditorFor(int rowHandle, GridColumn column)
        {
            if (column.ColumnEdit != null)
            {
                return column.ColumnEdit;
            }

            PropertyDescriptor property = rowHandle >= 0 && rowHandle < this.RowCount ? TypeDescriptor.GetProperties(_rows[rowHandle])[column.FieldName] : null;
            object value = this.GetRowCellValue(rowHandle, column);
            Type type = property != null ? property.PropertyType : value == null ? typeof(object) : value.GetType();
            return type == typeof(bool) ? CheckEditor : type.IsEnum ? ComboEditor : type == typeof(Color) ? ColorEditor
                : typeof(Image).IsAssignableFrom(type) ? PictureEditor : TextEditor;
        }

        internal int BestWidth(GridColumn column)
        {
            Font font = column.AppearanceCell.Font;
            int width = TextRenderer.MeasureText(column.Caption, Control.DefaultFont).Width + 10;
            for (int i = 0; i < this.RowCount; i++)
            {
                object value = this.GetRowCellValue(i, column);
                RepositoryItem item = this.EditorFor(i, column);
                int w = value is Image ? ((Image)value).Width : TextRenderer.MeasureText(item.GetDisplayText(value), font).Width;
                w = item is RepositoryItemCheckEdit ? 16 : item is RepositoryItemColorPickEdit ? w + 22 : w;
                if (item is RepositoryItemButtonEdit)
                {
                    w += ((RepositoryItemButtonEdit)item).Buttons.Sum(b => TextRenderer.MeasureText(b.Caption ?? "...", font).Width + 12);
                }

                width = Math.Max(width, w + 8);
            }

            return width;
        }

        internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e)
        {
            this.CustomDrawCell?.Invoke(this, e);
        }

        /// <summary>A click selects only the clicked row.</summary>
        internal void Select(int rowHandle)
        {
            _selected.Clear();
            _selected.Add(rowHandle);
        }

        private static bool IsRelation(PropertyDescriptor property) => typeof(IList).IsAssignableFrom(property.PropertyType);

        private List<PropertyDescriptor> Relations(int rowHandle) => this.GetDataSourceRowIndex(rowHandle) < 0 ? new List<PropertyDescriptor>()
            : TypeDescriptor.GetProperties(_rows[rowHandle]).Cast<PropertyDescriptor>().Where(IsRelation).ToList();

        private IList Relation(int rowHandle, int relationIndex)
        {
            List<PropertyDescriptor> relations = this.Relations(rowHandle);
            return relationIndex < relations.Count ? relations[relationIndex].GetValue(_rows[rowHandle]) as IList : null;
        }

        /// <summary>Writes the user's value: converts typed text, sets the row's property, raises CellValueChanged.</summary>
        private void Post(int rowHandle, GridColumn column, object value, Control editor)
        {
            if (editor != this.ActiveEditor)
            {
                return;
            }

            object row = _rows[rowHandle];
            PropertyDescriptor property = column.UnboundType == UnboundColumnType.Bound ? TypeDescriptor.GetProperties(row)[column.FieldName] : null;
            if (value is string && property != null && property.PropertyType != typeof(string) && property.PropertyType != typeof(object))
            {
                // Text that cannot be converted is discarded without a message, and the editor
                // then closes; by default, DevExpress instead keeps the editor open and reports
                // the invalid value to the user.
                try
                {
                    value = property.Converter.ConvertFromString((string)value);
                }
                catch (Exception)
                {
                    return; // typed text that is not a value of the column's type is dropped
                }
            }

            if (!Equals(value, this.GetRowCellValue(rowHandle, column)))
            {
                property?.SetValue(row, value); // unbound columns are read-only here
                _unbound.Clear();
                this.CellValueChanged?.Invoke(this, new CellValueChangedEventArgs { Column = column });
            }

            this.Changed();
            this.GridControl.BeginInvoke((Action)(() =>
            {
                if (this.ActiveEditor == editor)
                {
                    this.HideEditor();
                }
            }));
        }
    }
}
