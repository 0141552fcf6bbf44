// Stand-in for DevExpress.XtraGrid.GridControl (see README): only the members this project's code calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// A painted grid of its MainView's rows under a column header; an expanded master row lists its detail
    /// view (header and rows) indented below it. A click focuses the row and opens the cell's editor.
    /// </summary>
    public class GridControl : ScrollableControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        /// <summary>
        /// Every row here is a fixed 22 pixels high, whereas the DevExpress GridControl works out
        /// row height from the font and appearance settings.
        /// </summary>
        private const int RowHeight = 22;
        private const int DetailIndent = 24;
        private static readonly Pen GridPen = new Pen(Color.FromArgb(224, 224, 224));
        private object _dataSource;
        private GridView _focusedView;

        public GridControl()
        {
            this.AutoScroll = true;
            this.TabStop = true;
            this.BackColor = SystemColors.Window;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public BaseView MainView { get; set; }

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        /// <summary>The list whose items become the MainView's rows.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                // This stub passes the value straight to MainView cast to GridView, and no view is
                // created here, so MainView must be set to a GridView first; the DevExpress
                // GridControl creates a default GridView as its MainView.
                _dataSource = value;
                ((GridView)this.MainView).SetDataSource(value);
            }
        }

        private GridView View => (GridView)this.MainView;

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, unlike the DevExpress GridControl, which
        /// holds back layout and data updates between the two calls until EndInit.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }

        internal void CloseEditors()
        {
            var views = new List<GridView> { this.View };
            for (int i = 0; i < views.Count; i++)
            {
                views[i].CloseEditor();
                views.AddRange(views[i].Details);
            }
        }

        /// <summary>Fits the scroll range to the rows and columns, then repaints.</summary>
        internal void LayoutChanged()
        {
            var size = new Size(this.View.VisibleColumns.Sum(c => c.RealWidth), RowHeight * (this.Lines().Count + 1));
            if (this.AutoScrollMinSize != size)
            {
                this.AutoScrollMinSize = size;
            }

            this.Invalidate();
        }

        internal Rectangle CellBounds(GridView view, int rowHandle, GridColumn column)
        {
            int index = this.Lines().FindIndex(l => l.Item1 == view && l.Item2 == rowHandle);
            return index < 0 ? Rectangle.Empty : this.Cells(view, this.Lines()[index].Item3, this.LineTop(index))
                .Where(c => c.Item1 == column).Select(c => c.Item2).FirstOrDefault();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            List<Tuple<GridView, int, int>> lines = this.Lines();
            for (int i = 0; i < lines.Count; i++)
            {
                int y = this.LineTop(i);
                if (y + RowHeight > RowHeight && y < this.ClientSize.Height)
                {
                    this.PaintLine(e.Graphics, lines[i], y);
                }
            }

            e.Graphics.FillRectangle(SystemBrushes.Control, 0, 0, this.ClientSize.Width, RowHeight);
            this.PaintHeader(e.Graphics, this.View, 0, 0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
            int index = (e.Y - RowHeight - this.AutoScrollPosition.Y) / RowHeight;
            List<Tuple<GridView, int, int>> lines = this.Lines();
            if (e.Y < RowHeight || index >= lines.Count || lines[index].Item2 < 0)
            {
                return;
            }

            GridView view = lines[index].Item1;
            int rowHandle = lines[index].Item2;
            Rectangle button;
            if (view.ButtonRects.TryGetValue(rowHandle, out button) && button.Contains(e.Location))
            {
                view.SetMasterRowExpanded(rowHandle, view.GetDetailView(rowHandle, 0) == null);
                return;
            }

            _focusedView = view;
            for (GridView v = view; v.ParentView != null; v = v.ParentView)
            {
                v.ParentView.FocusedRowHandle = v.SourceRowHandle;
            }

            view.FocusedRowHandle = rowHandle;
            view.Select(rowHandle);
            view.FocusedColumn = this.Cells(view, lines[index].Item3, 0).Where(c => c.Item2.Left <= e.X && e.X < c.Item2.Right)
                .Select(c => c.Item1).LastOrDefault();
            view.ShowEditor();
            Control editor = view.ActiveEditor;
            if (editor != null)
            {
                // The click that opened the editor also presses what it hit: a button, a check box or a list.
                Control target = editor.GetChildAtPoint(new Point(e.X - editor.Left, e.Y - editor.Top)) ?? editor;
                this.BeginInvoke((Action)(() => Press(target)));
            }
        }

        protected override bool IsInputKey(Keys keyData) => keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            GridView view = _focusedView ?? this.View;
            // Only Up, Down, F2 and Enter are handled here, and Up and Down move one row within
            // the focused view, clamped to its rows; the DevExpress GridControl also handles
            // navigation keys such as Page Up, Page Down, Home, End and Tab.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                view.FocusedRowHandle = Math.Max(0, Math.Min(view.RowCount - 1, view.FocusedRowHandle + (e.KeyCode == Keys.Up ? -1 : 1)));
            }
            else if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
            {
                view.ShowEditor();
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            this.CloseEditors();
            base.OnScroll(se);
            this.Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.CloseEditors();
            base.OnMouseWheel(e);
            this.Invalidate();
        }

        private static void Press(Control target)
        {
            if (target.IsDisposed)
            {
                return;
            }

            if (target is CheckBox)
            {
                ((CheckBox)target).Checked = !((CheckBox)target).Checked;
            }
            else if (target is Button)
            {
                ((Button)target).PerformClick();
            }
            else if (target is ComboBox && ((ComboBox)target).DropDownStyle == ComboBoxStyle.DropDownList)
            {
                ((ComboBox)target).DroppedDown = true;
            }
        }

        private int LineTop(int index) => RowHeight * (index + 1) + this.AutoScrollPosition.Y;

        /// <summary>The painted lines: (view, row handle or -1 for a detail header, indent).</summary>
        private List<Tuple<GridView, int, int>> Lines()
        {
            var lines = new List<Tuple<GridView, int, int>>();
            this.AddLines(lines, this.View, 0);
            return lines;
        }

        private void AddLines(List<Tuple<GridView, int, int>> lines, GridView view, int indent)
        {
            if (indent > 0)
            {
                lines.Add(Tuple.Create(view, -1, indent));
            }

            for (int i = 0; i < view.RowCount; i++)
            {
                lines.Add(Tuple.Create(view, i, indent));
                var detail = view.GetDetailView(i, 0) as GridView;
                if (detail != null)
                {
                    this.AddLines(lines, detail, indent + DetailIndent);
                }
            }
        }

        /// <summary>Cell rectangles of a line; left-fixed columns stay put (if they fit) and come last so they paint on top.</summary>
        private List<Tuple<GridColumn, Rectangle>> Cells(GridView view, int indent, int y)
        {
            var cells = new List<Tuple<GridColumn, Rectangle>>();
            List<GridColumn> columns = view.VisibleColumns;
            int x = indent;
            int fixedWidth = columns.Where(c => c.Fixed == FixedStyle.Left).Sum(c => c.RealWidth);
            bool pin = fixedWidth < this.ClientSize.Width / 2; // too wide fixed columns scroll with the rest
            int scrolled = indent + (pin ? fixedWidth : 0) + this.AutoScrollPosition.X;
            foreach (GridColumn column in columns)
            {
                bool isFixed = pin && column.Fixed == FixedStyle.Left;
                cells.Add(Tuple.Create(column, new Rectangle(isFixed ? x : scrolled, y, column.RealWidth, RowHeight)));
                x += isFixed ? column.RealWidth : 0;
                scrolled += isFixed ? 0 : column.RealWidth;
            }

            return cells.OrderBy(c => c.Item1.Fixed == FixedStyle.Left).ToList();
        }

        private void PaintHeader(Graphics g, GridView view, int indent, int y)
        {
            foreach (Tuple<GridColumn, Rectangle> cell in this.Cells(view, indent, y))
            {
                Rectangle r = cell.Item2;
                g.FillRectangle(SystemBrushes.Control, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                r.Inflate(-3, 0);
                TextRenderer.DrawText(g, cell.Item1.Caption, this.Font, r, SystemColors.ControlText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        private void PaintLine(Graphics g, Tuple<GridView, int, int> line, int y)
        {
            GridView view = line.Item1;
            int rowHandle = line.Item2;
            g.FillRectangle(SystemBrushes.ControlLight, 0, y, line.Item3, RowHeight);
            if (rowHandle < 0)
            {
                this.PaintHeader(g, view, line.Item3, y);
                return;
            }

            bool focused = view == (_focusedView ?? this.View) && rowHandle == view.FocusedRowHandle;
            Color back = focused ? Color.FromArgb(204, 224, 252)
                : !view.IsRowSelected(rowHandle) ? this.BackColor
                : view.Appearance.SelectedRow.Options.UseBackColor ? view.Appearance.SelectedRow.BackColor : Color.FromArgb(232, 240, 252);
            using (var brush = new SolidBrush(back.A == 0 ? this.BackColor : back))
            {
                foreach (Tuple<GridColumn, Rectangle> cell in this.Cells(view, line.Item3, y))
                {
                    this.PaintCell(g, view, rowHandle, cell.Item1, cell.Item2, brush);
                }
            }
        }

        private void PaintCell(Graphics g, GridView view, int rowHandle, GridColumn column, Rectangle bounds, Brush back)
        {
            g.SetClip(bounds);
            g.FillRectangle(back, bounds);
            g.DrawLine(GridPen, bounds.Right - 1, bounds.Y, bounds.Right - 1, bounds.Bottom - 1);
            g.DrawLine(GridPen, bounds.X, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            bool first = column.VisibleIndex == 0;
            var info = new GridCellInfo();
            if (first && view.GetRelationCount(rowHandle) > 0)
            {
                info.CellButtonRect = new Rectangle(bounds.X + 3, bounds.Y + (RowHeight - 10) / 2, 9, 9);
            }

            var e = new RowCellCustomDrawEventArgs { RowHandle = rowHandle, Column = column, Cell = info };
            view.RaiseCustomDrawCell(e);
            if (first)
            {
                Rectangle b = info.CellButtonRect;
                view.ButtonRects[rowHandle] = b;
                if (!b.IsEmpty)
                {
                    g.FillRectangle(Brushes.White, b);
                    g.DrawRectangle(Pens.Gray, b);
                    g.DrawLine(Pens.Black, b.X + 2, b.Y + 4, b.Right - 2, b.Y + 4);
                    if (view.GetDetailView(rowHandle, 0) == null)
                    {
                        g.DrawLine(Pens.Black, b.X + 4, b.Y + 2, b.X + 4, b.Bottom - 2);
                    }

                    bounds = new Rectangle(b.Right + 2, bounds.Y, bounds.Right - b.Right - 2, bounds.Height);
                }
            }

            if (!e.Handled)
            {
                object value = view.GetRowCellValue(rowHandle, column);
                RepositoryItem item = view.EditorFor(rowHandle, column);
                item.DrawValue(g, new Rectangle(bounds.X + 2, bounds.Y + 1, bounds.Width - 4, bounds.Height - 3), value,
                    item.GetDisplayText(value), column.AppearanceCell.Font, this.ForeColor);
            }

            g.ResetClip();
        }
    }
}
