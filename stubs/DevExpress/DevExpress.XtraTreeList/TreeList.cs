// Stand-in for DevExpress.XtraTreeList.TreeList (see README): only the members this project's code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// A tree of rows painted by the control itself: per row the indent, expand button, check box, state
    /// image and the visible columns' cells; sorted by the columns' SortIndex; with focus, check boxes,
    /// a vertical scroll bar, node dragging and hints.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        private const int CheckWidth = 18;

        private const int StateImageWidth = 28;

        private readonly VScrollBar _scrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };

        private TreeListNode _focusedNode;

        private int _sortLock;

        private TreeListNode _dragNode;

        private Point _dragStart;

        private TreeListNode _dropNode;

        public TreeList()
        {
            this.Nodes = new TreeListNodes(this, null);
            this.Columns = new TreeListColumnCollection(this);
            this.Selection = new TreeListMultiSelection();
            this.OptionsView = new TreeListOptionsView();
            this.OptionsBehavior = new TreeListOptionsBehavior();
            this.RepositoryItems = new RepositoryItemCollection();
            this.RowHeight = 18;
            this.TreeLevelWidth = 18;
            this.AllowDrop = true;
            this.BackColor = SystemColors.Window;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            _scrollBar.ValueChanged += (s, e) => this.Invalidate();
            this.Controls.Add(_scrollBar);
        }

        public event EventHandler<NodeEventArgs> AfterCheckNode;

        public event EventHandler<BeforeCollapseEventArgs> BeforeCollapse;

        public event EventHandler<BeforeFocusNodeEventArgs> BeforeFocusNode;

        public event EventHandler<FocusedNodeChangedEventArgs> FocusedNodeChanged;

        public event EventHandler<CalcNodeHeightEventArgs> CalcNodeHeight;

        public event EventHandler<CompareNodeValuesEventArgs> CompareNodeValues;

        public event EventHandler<GetNodeDisplayValueEventArgs> GetNodeDisplayValue;

        public event EventHandler<CalcNodeDragImageIndexEventArgs> CalcNodeDragImageIndex;

        public event EventHandler<CustomDrawNodeButtonEventArgs> CustomDrawNodeButton;

        public event EventHandler<CustomDrawNodeCheckBoxEventArgs> CustomDrawNodeCheckBox;

        public event EventHandler<CustomDrawNodeCellEventArgs> CustomDrawNodeCell;

        public TreeListNodes Nodes { get; private set; }

        public TreeListColumnCollection Columns { get; private set; }

        public TreeListMultiSelection Selection { get; private set; }

        public TreeListOptionsView OptionsView { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        public ToolTipController ToolTipController { get; set; }

        /// <summary>An ImageCollection whose images the nodes' StateImageIndex picks.</summary>
        public object StateImageList { get; set; }

        public int RowHeight { get; set; }

        public int TreeLevelWidth { get; set; }

        /// <summary>The node with the focus (and the selection); setting it raises BeforeFocusNode, which can refuse it, then FocusedNodeChanged.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeListNode FocusedNode
        {
            get { return _focusedNode; }
            set
            {
                if (value == _focusedNode)
                {
                    return;
                }

                var before = new BeforeFocusNodeEventArgs(value);
                if (this.BeforeFocusNode != null)
                {
                    this.BeforeFocusNode(this, before);
                }

                if (!before.CanFocus)
                {
                    return;
                }

                _focusedNode = value;
                if (value != null)
                {
                    value.Selected = true;
                    for (TreeListNode parent = value.ParentNode; parent != null; parent = parent.ParentNode)
                    {
                        parent.IsExpanded = true;
                    }

                    this.MakeVisible(value);
                }

                this.Invalidate();
                if (this.FocusedNodeChanged != null)
                {
                    this.FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(value));
                }
            }
        }

        private int RowsWidth
        {
            get { return this.ClientSize.Width - (_scrollBar.Visible ? _scrollBar.Width : 0); }
        }

        /// <summary>Adds a node with these column values under parentNode (a root node for null), at its sorted place.</summary>
        public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, parentNode, nodeData);
            node.Owner.List.Insert(this.SortedPosition(node.Owner, node), node);
            this.Invalidate();
            return node;
        }

        /// <summary>The first node of the whole tree, in display order, that matches.</summary>
        public TreeListNode FindNode(Predicate<TreeListNode> match)
        {
            return Descendants(this.Nodes).FirstOrDefault(n => match(n));
        }

        /// <summary>The node's index among its siblings.</summary>
        public int GetNodeIndex(TreeListNode node)
        {
            return node.Owner.IndexOf(node);
        }

        /// <summary>Moves the node to that index among its siblings.</summary>
        public void SetNodeIndex(TreeListNode node, int index)
        {
            List<TreeListNode> siblings = node.Owner.List;
            siblings.Remove(node);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), node);
            this.Invalidate();
        }

        /// <summary>Makes the node a child of destinationNode (a root node for null).</summary>
        public void MoveNode(TreeListNode node, TreeListNode destinationNode)
        {
            node.Owner.List.Remove(node);
            node.ParentNode = destinationNode;
            node.Owner.List.Insert(this.SortedPosition(node.Owner, node), node);
            this.Invalidate();
        }

        public void ExpandAll()
        {
            foreach (TreeListNode node in Descendants(this.Nodes))
            {
                node.IsExpanded = true;
            }

            this.Invalidate();
        }

        /// <summary>Stops sorting until the matching EndSort, which sorts the whole tree.</summary>
        public void BeginSort()
        {
            _sortLock++;
        }

        public void EndSort()
        {
            _sortLock = Math.Max(0, _sortLock - 1);
            this.OnSortChanged();
        }

        public void ClearSorting()
        {
            foreach (TreeListColumn column in this.Columns)
            {
                column.ClearSort();
            }
        }

        /// <summary>What is at a point of the control.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hitInfo = new TreeListHitInfo { HitInfoType = this.ClientRectangle.Contains(point) ? HitInfoType.Empty : HitInfoType.None };
            foreach (var row in this.Rows().Where(r => r.Bounds.Contains(point)))
            {
                TreeListNode node = row.Node;
                int[] x = this.Parts(node);
                hitInfo.Node = node;
                hitInfo.HitInfoType = point.X >= x[0] && point.X < x[1] && node.HasChildren && !node.HideButton ? HitInfoType.Button
                    : point.X >= x[1] && point.X < x[2] && !node.HideCheckBox ? HitInfoType.Check
                    : point.X >= x[2] && point.X < x[3] ? HitInfoType.StateImage : HitInfoType.RowIndent;
                foreach (var cell in this.Cells(x[3], row.Bounds).Where(c => c.Bounds.Contains(point)))
                {
                    hitInfo.HitInfoType = HitInfoType.Cell;
                    hitInfo.Column = cell.Column;
                }
            }

            return hitInfo;
        }

        /// <summary>
        /// Does nothing in this stub, unlike DevExpress's TreeList, which holds back its layout and
        /// updates from BeginInit until the matching EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal static IEnumerable<TreeListNode> Descendants(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                yield return node;
                foreach (TreeListNode child in Descendants(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        internal string GetDisplayText(TreeListNode node, int columnIndex)
        {
            TreeListColumn column = columnIndex < this.Columns.Count ? this.Columns[columnIndex] : null;
            object value = this.GetDisplayValue(node, node.GetValue(columnIndex));
            return column != null && column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(value) : Convert.ToString(value);
        }

        internal void SetExpanded(TreeListNode node, bool expanded)
        {
            if (!expanded && node.IsExpanded)
            {
                var e = new BeforeCollapseEventArgs(node);
                if (this.BeforeCollapse != null)
                {
                    this.BeforeCollapse(this, e);
                }

                if (!e.CanCollapse)
                {
                    return;
                }

                if (_focusedNode != null && _focusedNode.Level > node.Level && Descendants(node.Nodes).Contains(_focusedNode))
                {
                    this.FocusedNode = node;
                }
            }

            node.IsExpanded = expanded;
            this.Invalidate();
        }

        internal void OnNodeValueChanged(TreeListNode node, int columnIndex)
        {
            if (_sortLock == 0 && this.SortColumns().Any(c => c.AbsoluteIndex == columnIndex) && node.Owner.List.Remove(node))
            {
                node.Owner.List.Insert(this.SortedPosition(node.Owner, node), node);
            }

            this.Invalidate();
        }

        /// <summary>A removed node takes the focus and selection with it when it or a descendant has them.</summary>
        internal void OnNodeRemoved(TreeListNode node)
        {
            foreach (TreeListNode removed in new[] { node }.Concat(Descendants(node.Nodes)))
            {
                if (removed == _focusedNode)
                {
                    _focusedNode = null;
                }

                if (removed.Selected)
                {
                    removed.Selected = false;
                }
            }

            this.Invalidate();
        }

        internal void OnSortChanged()
        {
            if (_sortLock == 0)
            {
                this.Sort(this.Nodes);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Paints only the rows, with no column headers, unlike DevExpress's TreeList, which shows
        /// a column header row by default.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.UpdateScrollBar();
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            foreach (var row in this.Rows().Where(r => r.Bounds.IntersectsWith(e.ClipRectangle)))
            {
                this.PaintRow(g, row.Node, row.Bounds);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// A click on a cell here only focuses the node, toggles its button or check box, or starts
        /// a drag; no in-place cell editor opens, unlike DevExpress's TreeList, which opens the
        /// column's editor when editing is allowed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            TreeListHitInfo hitInfo = this.CalcHitInfo(e.Location);
            if (hitInfo.Node != null)
            {
                this.FocusedNode = hitInfo.Node;
                if (e.Button == MouseButtons.Left && hitInfo.HitInfoType == HitInfoType.Button)
                {
                    hitInfo.Node.Expanded = !hitInfo.Node.Expanded;
                }
                else if (e.Button == MouseButtons.Left && hitInfo.HitInfoType == HitInfoType.Check)
                {
                    this.ToggleCheck(hitInfo.Node);
                }
                else if (e.Button == MouseButtons.Left && this.OptionsBehavior.DragNodes)
                {
                    _dragNode = hitInfo.Node;
                    _dragStart = e.Location;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;
            if (_dragNode != null && e.Button == MouseButtons.Left
                && (Math.Abs(e.X - _dragStart.X) > dragSize.Width / 2 || Math.Abs(e.Y - _dragStart.Y) > dragSize.Height / 2))
            {
                TreeListNode node = _dragNode;
                _dragNode = null;
                if (this.ToolTipController != null)
                {
                    this.ToolTipController.HideHint();
                }

                var data = new DataObject();
                data.SetData(typeof(TreeListNode), node);
                this.DoDragDrop(data, DragDropEffects.All);
            }
            else if (e.Button == MouseButtons.None && this.ToolTipController != null)
            {
                this.ToolTipController.ShowHintFor(this, e.Location);
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _dragNode = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.ToolTipController != null)
            {
                this.ToolTipController.HideHint();
            }

            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.ScrollTo(_scrollBar.Value - e.Delta / 40 * this.RowHeight);
            base.OnMouseWheel(e);
        }

        /// <summary>After the DragOver handlers set the effect, asks CalcNodeDragImageIndex whether to mark the node under the pointer.</summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            Point point = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            TreeListNode node = this.CalcHitInfo(point).Node;
            if (node != null && drgevent.Effect != DragDropEffects.None)
            {
                var e = new CalcNodeDragImageIndexEventArgs(node, drgevent);
                if (this.CalcNodeDragImageIndex != null)
                {
                    this.CalcNodeDragImageIndex(this, e);
                }

                node = e.ImageIndex < 0 ? null : node;
            }

            if (point.Y < this.RowHeight / 2 || point.Y > this.ClientSize.Height - this.RowHeight / 2)
            {
                this.ScrollTo(_scrollBar.Value + (point.Y < this.RowHeight / 2 ? -this.RowHeight : this.RowHeight));
            }

            if (node != _dropNode)
            {
                _dropNode = node;
                this.Invalidate();
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            _dropNode = null;
            this.Invalidate();
            base.OnDragDrop(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            _dropNode = null;
            this.Invalidate();
            base.OnDragLeave(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        /// <summary>Up/Down move the focus, Left/Right collapse/expand, Space toggles the check box.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var rows = this.Rows().Select(r => r.Node).ToList();
            int index = rows.IndexOf(_focusedNode) + (e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.Up ? -1 : 0);
            if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && index >= 0 && index < rows.Count)
            {
                this.FocusedNode = rows[index];
            }
            else if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) && _focusedNode != null)
            {
                _focusedNode.Expanded = e.KeyCode == Keys.Right;
            }
            else if (e.KeyCode == Keys.Space && _focusedNode != null && this.OptionsView.ShowCheckBoxes && !_focusedNode.HideCheckBox)
            {
                this.ToggleCheck(_focusedNode);
            }

            base.OnKeyDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.Invalidate();
            base.OnLostFocus(e);
        }

        private static void PaintButton(Graphics g, Rectangle bounds, bool expanded)
        {
            var box = new Rectangle(bounds.X + (bounds.Width - 9) / 2, bounds.Y + (bounds.Height - 9) / 2, 8, 8);
            g.FillRectangle(SystemBrushes.Window, box);
            g.DrawRectangle(SystemPens.ControlDark, box);
            g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
            if (!expanded)
            {
                g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            }
        }

        private void ToggleCheck(TreeListNode node)
        {
            node.Checked = !node.Checked;
            if (this.AfterCheckNode != null)
            {
                this.AfterCheckNode(this, new NodeEventArgs(node));
            }
        }

        /// <summary>The rows shown, top to bottom: expanded nodes' children follow them; a zero-height row is skipped but its children show.</summary>
        private List<(TreeListNode Node, Rectangle Bounds)> Rows()
        {
            var rows = new List<(TreeListNode, Rectangle)>();
            int y = _scrollBar.Visible ? -_scrollBar.Value : 0;
            this.AddRows(this.Nodes, rows, ref y);
            return rows;
        }

        private void AddRows(TreeListNodes nodes, List<(TreeListNode, Rectangle)> rows, ref int y)
        {
            foreach (TreeListNode node in nodes)
            {
                var e = new CalcNodeHeightEventArgs(node, this.RowHeight);
                if (this.CalcNodeHeight != null)
                {
                    this.CalcNodeHeight(this, e);
                }

                if (e.NodeHeight > 0)
                {
                    rows.Add((node, new Rectangle(0, y, this.RowsWidth, e.NodeHeight)));
                    y += e.NodeHeight;
                }

                if (node.IsExpanded || e.NodeHeight <= 0)
                {
                    this.AddRows(node.Nodes, rows, ref y);
                }
            }
        }

        /// <summary>The visible columns' cells of a row, sharing the width right of x.</summary>
        private IEnumerable<(TreeListColumn Column, Rectangle Bounds)> Cells(int x, Rectangle row)
        {
            var columns = this.Columns.Where(c => c.Visible).ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                // Every visible column gets an equal share of the width right of x, and the
                // column's own Width is ignored, unlike DevExpress's TreeList, where each column
                // keeps the width it is given.
                int width = (row.Right - x) / columns.Count;
                yield return (columns[i], new Rectangle(x + i * width, row.Y, width, row.Height));
            }
        }

        /// <summary>Where a node's button, check box, state image and cells start.</summary>
        private int[] Parts(TreeListNode node)
        {
            int button = node.Level * this.TreeLevelWidth;
            int check = button + this.TreeLevelWidth;
            int image = check + (this.OptionsView.ShowCheckBoxes ? CheckWidth : 0);
            return new[] { button, check, image, image + (this.StateImage(node) != null ? StateImageWidth : 0) };
        }

        private Image StateImage(TreeListNode node)
        {
            var images = this.StateImageList as ImageCollection;
            return images == null || node.StateImageIndex < 0 ? null : images.Images[node.StateImageIndex];
        }

        private object GetDisplayValue(TreeListNode node, object value)
        {
            var e = new GetNodeDisplayValueEventArgs(node, value);
            if (this.GetNodeDisplayValue != null)
            {
                this.GetNodeDisplayValue(this, e);
            }

            return e.Value;
        }

        private void PaintRow(Graphics g, TreeListNode node, Rectangle row)
        {
            bool selected = node.Selected;
            Color foreColor = selected && this.Focused ? SystemColors.HighlightText : this.ForeColor;
            if (selected)
            {
                g.FillRectangle(this.Focused ? SystemBrushes.Highlight : SystemBrushes.Control, row);
            }

            int[] x = this.Parts(node);
            if (node.HasChildren)
            {
                var e = new CustomDrawNodeButtonEventArgs(node, new Rectangle(x[0], row.Y, this.TreeLevelWidth, row.Height));
                this.CustomDrawNodeButton?.Invoke(this, e);
                node.HideButton = e.Handled;
                if (!e.Handled)
                {
                    PaintButton(g, e.Bounds, node.IsExpanded);
                }
            }

            if (this.OptionsView.ShowCheckBoxes)
            {
                var e = new CustomDrawNodeCheckBoxEventArgs(node, new Rectangle(x[1] + 2, row.Y + (row.Height - 13) / 2, 13, 13));
                this.CustomDrawNodeCheckBox?.Invoke(this, e);
                node.HideCheckBox = e.Handled;
                if (!e.Handled)
                {
                    ButtonState state = node.CheckState == CheckState.Unchecked ? ButtonState.Normal : ButtonState.Checked;
                    if (node.CheckState == CheckState.Indeterminate)
                    {
                        ControlPaint.DrawMixedCheckBox(g, e.Bounds, state);
                    }
                    else
                    {
                        ControlPaint.DrawCheckBox(g, e.Bounds, state | ButtonState.Flat);
                    }
                }
            }

            Image image = this.StateImage(node);
            if (image != null)
            {
                var size = new Size(Math.Min(image.Width, StateImageWidth - 2), Math.Min(image.Height, row.Height - 2));
                g.DrawImage(image, new Rectangle(x[2], row.Y + (row.Height - size.Height) / 2, size.Width, size.Height));
            }

            foreach (var cell in this.Cells(x[3], row))
            {
                object value = this.GetDisplayValue(node, node.GetValue(cell.Column.AbsoluteIndex));
                RepositoryItem edit = cell.Column.ColumnEdit ?? new RepositoryItem();
                var e = new CustomDrawNodeCellEventArgs(node, cell.Bounds, cell.Column.AppearanceCell, edit.GetDisplayText(value));
                this.CustomDrawNodeCell?.Invoke(this, e);
                if (!e.Handled)
                {
                    Color color = e.Appearance.Options.UseForeColor ? e.Appearance.ForeColor : foreColor;
                    edit.DrawValue(g, e.Bounds, value, e.CellText, e.Appearance.Options.UseFont ? e.Appearance.Font : this.Font, color);
                }
            }

            if (this.OptionsView.ShowHorzLines)
            {
                g.DrawLine(SystemPens.ControlLight, row.X, row.Bottom - 1, row.Right, row.Bottom - 1);
            }

            if (node == _dropNode)
            {
                g.DrawRectangle(SystemPens.Highlight, row.X, row.Y, row.Width - 1, row.Height - 1);
            }
        }

        private int SortedPosition(TreeListNodes siblings, TreeListNode node)
        {
            int index = siblings.Count;
            while (_sortLock == 0 && index > 0 && this.Compare(siblings.List[index - 1], node) > 0)
            {
                index--;
            }

            return index;
        }

        private void Sort(TreeListNodes nodes)
        {
            List<TreeListNode> sorted = nodes.List.OrderBy(n => n, Comparer<TreeListNode>.Create(this.Compare)).ToList();
            nodes.List.Clear();
            nodes.List.AddRange(sorted);
            foreach (TreeListNode node in sorted)
            {
                this.Sort(node.Nodes);
            }
        }

        /// <summary>Compares by the sorted columns in SortIndex order: by value, or by CompareNodeValues for Custom columns.</summary>
        private int Compare(TreeListNode node1, TreeListNode node2)
        {
            foreach (TreeListColumn column in this.SortColumns())
            {
                var e = new CompareNodeValuesEventArgs(node1, node2, column);
                if (column.SortMode == ColumnSortMode.Custom && this.CompareNodeValues != null)
                {
                    this.CompareNodeValues(this, e);
                }
                else
                {
                    e.Result = e.NodeValue1 == null || e.NodeValue2 == null
                        ? (e.NodeValue1 == null ? 0 : 1) - (e.NodeValue2 == null ? 0 : 1)
                        : Comparer.Default.Compare(e.NodeValue1, e.NodeValue2);
                }

                if (e.Result != 0)
                {
                    return column.SortOrder == SortOrder.Descending ? -e.Result : e.Result;
                }
            }

            return 0;
        }

        private IEnumerable<TreeListColumn> SortColumns()
        {
            return this.Columns.Where(c => c.SortIndex >= 0 && c.SortOrder != SortOrder.None).OrderBy(c => c.SortIndex);
        }

        private void UpdateScrollBar()
        {
            var rows = this.Rows();
            int height = rows.Count == 0 ? 0 : rows[rows.Count - 1].Bounds.Bottom + (_scrollBar.Visible ? _scrollBar.Value : 0);
            if (_scrollBar.Maximum != Math.Max(0, height - 1) || _scrollBar.LargeChange != Math.Max(1, this.ClientSize.Height))
            {
                _scrollBar.Maximum = Math.Max(0, height - 1);
                _scrollBar.LargeChange = Math.Max(1, this.ClientSize.Height);
                _scrollBar.SmallChange = Math.Max(1, this.RowHeight);
                this.ScrollTo(_scrollBar.Value);
            }

            _scrollBar.Visible = height > this.ClientSize.Height;
        }

        private void ScrollTo(int value)
        {
            _scrollBar.Value = Math.Max(0, Math.Min(value, _scrollBar.Maximum - _scrollBar.LargeChange + 1));
        }

        private void MakeVisible(TreeListNode node)
        {
            this.UpdateScrollBar();
            foreach (var row in this.Rows().Where(r => r.Node == node))
            {
                if (row.Bounds.Top < 0 || row.Bounds.Bottom > this.ClientSize.Height)
                {
                    this.ScrollTo(_scrollBar.Value + (row.Bounds.Top < 0 ? row.Bounds.Top : row.Bounds.Bottom - this.ClientSize.Height));
                }
            }
        }
    }
}
