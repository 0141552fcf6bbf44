// Stand-in for DevExpress.XtraGrid.Columns and DevExpress.Data (see README): only the members this project's code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    /// <summary>Whether a column reads a data source property (Bound) or asks CustomUnboundColumnData.</summary>
    public enum UnboundColumnType
    {
        Bound,
        Object
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>Where a column is pinned; Left columns come first and do not scroll sideways.</summary>
    public enum FixedStyle
    {
        None,
        Left
    }

    /// <summary>Column options.</summary>
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    /// <summary>A grid column showing the data source property named FieldName (or an unbound value).</summary>
    public class GridColumn
    {
        private string _caption;
        private bool _visible;
        private int _width = 75;
        private int _minWidth = 20;
        private int _maxWidth;
        private FixedStyle _fixed;

        public string FieldName { get; set; }

        /// <summary>Header text; by default the field name split into words.</summary>
        public string Caption
        {
            get { return _caption ?? Regex.Replace(this.FieldName ?? string.Empty, "(?<=[a-z])(?=[A-Z])", " "); }
            set { this.Set(ref _caption, value); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { this.Set(ref _visible, value); }
        }

        /// <summary>Position among the visible columns, -1 when hidden; setting it shows the column there.</summary>
        public int VisibleIndex
        {
            get { return _visible ? this.View.VisibleColumns.IndexOf(this) : -1; }
            set
            {
                if (value < 0)
                {
                    this.Visible = false;
                    return;
                }

                GridColumnCollection columns = this.View.Columns;
                columns.Remove(this);
                List<GridColumn> visible = this.View.VisibleColumns;
                int at = value < visible.Count ? columns.IndexOf(visible[value]) : visible.Count == 0 ? columns.Count : columns.IndexOf(visible.Last()) + 1;
                columns.Insert(at, this);
                this.Visible = true;
            }
        }

        public FixedStyle Fixed
        {
            get { return _fixed; }
            set { this.Set(ref _fixed, value); }
        }

        public int Width
        {
            get { return _width; }
            set { this.Set(ref _width, value); }
        }

        public int MinWidth
        {
            get { return _minWidth; }
            set { this.Set(ref _minWidth, value); }
        }

        /// <summary>Largest width; 0 means no limit.</summary>
        public int MaxWidth
        {
            get { return _maxWidth; }
            set { this.Set(ref _maxWidth, value); }
        }

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public Data.UnboundColumnType UnboundType { get; set; }

        public RepositoryItem ColumnEdit { get; set; }

        internal GridView View { get; set; }

        internal int RealWidth => Math.Max(_minWidth, _maxWidth > 0 ? Math.Min(_width, _maxWidth) : _width);

        /// <summary>Width that fits the caption and every row's value.</summary>
        public int GetBestWidth() => this.View.BestWidth(this);

        private void Set<T>(ref T field, T value)
        {
            bool changed = !EqualityComparer<T>.Default.Equals(field, value);
            field = value;
            if (changed && this.View != null)
            {
                this.View.Changed();
            }
        }
    }

    /// <summary>The columns of a view, also found by field name (null when missing).</summary>
    public class GridColumnCollection : List<GridColumn>
    {
        private readonly GridView _view;

        public GridColumnCollection(GridView view)
        {
            _view = view;
        }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public GridColumn AddVisible(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Visible = true, View = _view };
            this.Add(column);
            _view.Changed();
            return column;
        }
    }
}
