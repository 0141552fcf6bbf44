// Stand-in for DevExpress.XtraVerticalGrid rows and events (see README): only the members this project's code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>Settings of a row: caption, bound property, editor.</summary>
    public class RowProperties
    {
        public string Caption { get; set; }

        public string FieldName { get; set; }

        public bool ReadOnly { get; set; }

        public RepositoryItem RowEdit { get; set; }
    }

    /// <summary>A row of the vertical grid, with child rows.</summary>
    public abstract class BaseRow
    {
        protected BaseRow()
        {
            this.Properties = new RowProperties();
            this.ChildRows = new VGridRows();
            this.Visible = true;
        }

        public string Name { get; set; }

        public RowProperties Properties { get; private set; }

        public VGridRows ChildRows { get; private set; }

        public bool Visible { get; set; }
    }

    /// <summary>A row showing one property of the selected object.</summary>
    public class EditorRow : BaseRow
    {
        public EditorRow(string fieldName)
        {
            this.Properties.FieldName = fieldName;
            this.Properties.Caption = fieldName;
        }
    }

    /// <summary>A bold heading row grouping its child rows.</summary>
    public class CategoryRow : BaseRow
    {
        public CategoryRow(string caption)
        {
            this.Properties.Caption = caption;
        }
    }

    /// <summary>Rows of a grid or of a parent row; indexed by row name.</summary>
    public class VGridRows : List<BaseRow>
    {
        public BaseRow this[string name]
        {
            get { return this.FirstOrDefault(r => r.Name == name); }
        }
    }

    /// <summary>An action applied to every row by RowsIterator.DoOperation.</summary>
    public abstract class RowOperation
    {
        public abstract void Execute(BaseRow row);
    }
}

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>Visits all rows, children included.</summary>
    public class VGridRowsIterator
    {
        private readonly VGridRows _rows;

        internal VGridRowsIterator(VGridRows rows)
        {
            _rows = rows;
        }

        public void DoOperation(RowOperation operation)
        {
            Visit(_rows, operation);
        }

        private static void Visit(VGridRows rows, RowOperation operation)
        {
            foreach (BaseRow row in rows.ToList())
            {
                operation.Execute(row);
                Visit(row.ChildRows, operation);
            }
        }
    }

    /// <summary>When editor buttons are shown.</summary>
    public enum ShowButtonModeEnum
    {
        Default,
        ShowAlways
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    /// <summary>Row and value of a cell edit.</summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, object value)
        {
            this.Row = row;
            this.Value = value;
        }

        public BaseRow Row { get; private set; }

        public object Value { get; private set; }
    }

    /// <summary>Handler of CellValueChanging / CellValueChanged.</summary>
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>Lets a handler replace a value cell's text.</summary>
    public class CustomDrawRowValueCellEventArgs : EventArgs
    {
        public CustomDrawRowValueCellEventArgs(BaseRow row, string cellText)
        {
            this.Row = row;
            this.CellText = cellText;
        }

        public BaseRow Row { get; private set; }

        public string CellText { get; set; }
    }

    /// <summary>Handler of CustomDrawRowValueCell.</summary>
    public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);
}
