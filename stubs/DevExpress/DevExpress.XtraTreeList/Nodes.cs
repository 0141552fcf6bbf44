// Stand-in for DevExpress.XtraTreeList (see README): nodes, columns, options, event arguments and hit
// information; only the members this project's code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraGrid
{
    /// <summary>How a sorted column compares values: by value, or through CompareNodeValues (Custom).</summary>
    public enum ColumnSortMode
    {
        Default,
        Value,
        Custom
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a TreeList: a value per column, child nodes, check state and a Tag.</summary>
    public class TreeListNode
    {
        private readonly List<object> _values = new List<object>();

        private CheckState _checkState;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object[] values)
        {
            this.TreeList = treeList;
            this.ParentNode = parentNode;
            this.Nodes = new TreeListNodes(treeList, this);
            this.StateImageIndex = -1;
            this.ImageIndex = -1;
            _values.AddRange(values ?? new object[0]);
        }

        public TreeList TreeList { get; private set; }

        public TreeListNode ParentNode { get; internal set; }

        public TreeListNodes Nodes { get; private set; }

        public object Tag { get; set; }

        /// <summary>Index of the image painted before the cells, in the tree's StateImageList; -1 for none.</summary>
        public int StateImageIndex { get; set; }

        public int ImageIndex { get; set; }

        public int Level
        {
            get { return this.ParentNode == null ? 0 : this.ParentNode.Level + 1; }
        }

        public TreeListNode RootNode
        {
            get { return this.ParentNode == null ? this : this.ParentNode.RootNode; }
        }

        public bool HasChildren
        {
            get { return this.Nodes.Count > 0; }
        }

        public TreeListNode FirstNode
        {
            get { return this.HasChildren ? this.Nodes[0] : null; }
        }

        public TreeListNode PrevNode
        {
            get { return this.Sibling(-1); }
        }

        public TreeListNode NextNode
        {
            get { return this.Sibling(1); }
        }

        /// <summary>Whether the children show; collapsing raises BeforeCollapse, which can refuse it.</summary>
        public bool Expanded
        {
            get { return this.IsExpanded; }
            set { this.TreeList.SetExpanded(this, value); }
        }

        public CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                _checkState = value;
                this.TreeList.Invalidate();
            }
        }

        public bool Checked
        {
            get { return this.CheckState == CheckState.Checked; }
            set { this.CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>Whether the node is in the tree's Selection; setting true makes it the only one.</summary>
        public bool Selected
        {
            get { return this.TreeList.Selection.Contains(this); }
            set { this.TreeList.Selection.Set(this, value); }
        }

        internal bool IsExpanded { get; set; }

        /// <summary>The collection holding this node: the parent's Nodes or the tree's.</summary>
        internal TreeListNodes Owner
        {
            get { return this.ParentNode == null ? this.TreeList.Nodes : this.ParentNode.Nodes; }
        }

        /// <summary>Whether the button or check box was left unpainted by a CustomDraw handler (then it takes no clicks).</summary>
        internal bool HideButton { get; set; }

        internal bool HideCheckBox { get; set; }

        /// <summary>The value of a column (by its index); setting it re-sorts the node when that column is sorted.</summary>
        public object this[int columnIndex]
        {
            get { return this.GetValue(columnIndex); }
            set
            {
                while (_values.Count <= columnIndex)
                {
                    _values.Add(null);
                }

                _values[columnIndex] = value;
                this.TreeList.OnNodeValueChanged(this, columnIndex);
            }
        }

        public object GetValue(int columnIndex)
        {
            return columnIndex >= 0 && columnIndex < _values.Count ? _values[columnIndex] : null;
        }

        /// <summary>The text shown for a column's value, after GetNodeDisplayValue.</summary>
        public string GetDisplayText(int columnIndex)
        {
            return this.TreeList.GetDisplayText(this, columnIndex);
        }

        /// <summary>Checks all descendants.</summary>
        public void CheckAll()
        {
            foreach (TreeListNode node in TreeList.Descendants(this.Nodes))
            {
                node.Checked = true;
            }
        }

        /// <summary>Unchecks all descendants.</summary>
        public void UncheckAll()
        {
            foreach (TreeListNode node in TreeList.Descendants(this.Nodes))
            {
                node.Checked = false;
            }
        }

        private TreeListNode Sibling(int offset)
        {
            int index = this.Owner.IndexOf(this) + offset;
            return index >= 0 && index < this.Owner.Count ? this.Owner[index] : null;
        }
    }

    /// <summary>The child nodes of a node, or a tree's root nodes, in display (sorted) order.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeList _treeList;

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            _treeList = treeList;
            this.ParentNode = parentNode;
            this.List = new List<TreeListNode>();
        }

        public TreeListNode ParentNode { get; private set; }

        public int Count
        {
            get { return this.List.Count; }
        }

        internal List<TreeListNode> List { get; private set; }

        public TreeListNode this[int index]
        {
            get { return this.List[index]; }
        }

        public int IndexOf(TreeListNode node)
        {
            return this.List.IndexOf(node);
        }

        public void Remove(TreeListNode node)
        {
            if (this.List.Remove(node))
            {
                _treeList.OnNodeRemoved(node);
            }
        }

        public void Clear()
        {
            foreach (TreeListNode node in this.List.ToList())
            {
                this.Remove(node);
            }
        }

        /// <summary>Enumerates a copy, so handlers can change the tree while looping over it.</summary>
        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return this.List.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>Column options.</summary>
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; }
    }

    /// <summary>A column: its node values (by AbsoluteIndex), editor used to paint them, and sorting.</summary>
    public class TreeListColumn
    {
        private int _sortIndex = -1;

        private ColumnSortMode _sortMode;

        private SortOrder _sortOrder;

        private bool _visible = true;

        internal TreeListColumn(TreeList treeList, int absoluteIndex)
        {
            this.TreeList = treeList;
            this.AbsoluteIndex = absoluteIndex;
            this.OptionsColumn = new TreeListOptionsColumn { AllowEdit = true };
            this.AppearanceCell = new AppearanceObject();
        }

        public TreeList TreeList { get; private set; }

        public int AbsoluteIndex { get; private set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        /// <summary>The editor that paints the cells (text when null).</summary>
        public RepositoryItem ColumnEdit { get; set; }

        public AppearanceObject AppearanceCell { get; private set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                this.TreeList.Invalidate();
            }
        }

        /// <summary>Position among the sorted columns; -1 when the column is not sorted.</summary>
        public int SortIndex
        {
            get { return _sortIndex; }
            set
            {
                _sortIndex = value;
                this.TreeList.OnSortChanged();
            }
        }

        public ColumnSortMode SortMode
        {
            get { return _sortMode; }
            set
            {
                _sortMode = value;
                this.TreeList.OnSortChanged();
            }
        }

        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set
            {
                _sortOrder = value;
                this.TreeList.OnSortChanged();
            }
        }

        /// <summary>The visible columns share the row's width, so there is nothing to fit.</summary>
        public void BestFit()
        {
        }

        internal void ClearSort()
        {
            _sortIndex = -1;
            _sortOrder = SortOrder.None;
        }
    }

    /// <summary>The columns of a TreeList; a column's index here is its AbsoluteIndex.</summary>
    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> _columns = new List<TreeListColumn>();

        private readonly TreeList _treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            _treeList = treeList;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public TreeListColumn this[int index]
        {
            get { return _columns[index]; }
        }

        public TreeListColumn Add()
        {
            var column = new TreeListColumn(_treeList, _columns.Count);
            _columns.Add(column);
            _treeList.Invalidate();
            return column;
        }

        public void Clear()
        {
            _columns.Clear();
            _treeList.Invalidate();
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return _columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>The tree cell a hint belongs to.</summary>
    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj)
        {
            this.Node = node;
            this.Column = column;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>View options; the stand-in has no column headers, indicator or vertical lines to show.</summary>
    public class TreeListOptionsView
    {
        public bool ShowHorzLines { get; set; } = true;

        public bool ShowVertLines { get; set; } = true;

        public bool ShowCheckBoxes { get; set; }

        public bool ShowIndicator { get; set; } = true;

        public bool ShowColumns { get; set; } = true;
    }

    /// <summary>Behaviour options: DragNodes lets the user drag nodes (rows keep RowHeight or CalcNodeHeight).</summary>
    public class TreeListOptionsBehavior
    {
        public bool AutoNodeHeight { get; set; } = true;

        public bool ResizeNodes { get; set; }

        public bool DragNodes { get; set; }
    }

    /// <summary>The part of the tree at a point.</summary>
    public enum HitInfoType
    {
        None,
        Empty,
        RowIndent,
        Button,
        Check,
        StateImage,
        Cell
    }

    /// <summary>What is at a point of the tree: the node, its column and the part hit.</summary>
    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }

        public TreeListColumn Column { get; internal set; }

        public HitInfoType HitInfoType { get; internal set; }
    }

    /// <summary>The selected nodes; an index past the end gives null.</summary>
    public class TreeListMultiSelection
    {
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        public int Count
        {
            get { return _nodes.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return index >= 0 && index < _nodes.Count ? _nodes[index] : null; }
        }

        internal bool Contains(TreeListNode node)
        {
            return _nodes.Contains(node);
        }

        internal void Set(TreeListNode node, bool selected)
        {
            if (selected)
            {
                _nodes.Clear();
                _nodes.Add(node);
            }
            else
            {
                _nodes.Remove(node);
            }

            node.TreeList.Invalidate();
        }
    }

    /// <summary>Arguments naming a node.</summary>
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            this.Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    /// <summary>Before a node collapses; CanCollapse false keeps it expanded.</summary>
    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node)
        {
            this.CanCollapse = true;
        }

        public bool CanCollapse { get; set; }
    }

    /// <summary>Before focus moves to Node; CanFocus false keeps it where it is.</summary>
    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode node) : base(node)
        {
            this.CanFocus = true;
        }

        public bool CanFocus { get; set; }
    }

    /// <summary>After focus moved to Node.</summary>
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    /// <summary>Asks a node's row height; 0 hides the row (its children still show).</summary>
    public class CalcNodeHeightEventArgs : NodeEventArgs
    {
        public CalcNodeHeightEventArgs(TreeListNode node, int nodeHeight) : base(node)
        {
            this.NodeHeight = nodeHeight;
        }

        public int NodeHeight { get; set; }
    }

    /// <summary>Compares two nodes' values of a Custom sorted column; Result is negative, 0 or positive.</summary>
    public class CompareNodeValuesEventArgs : EventArgs
    {
        public CompareNodeValuesEventArgs(TreeListNode node1, TreeListNode node2, TreeListColumn column)
        {
            this.Node1 = node1;
            this.Node2 = node2;
            this.NodeValue1 = node1.GetValue(column.AbsoluteIndex);
            this.NodeValue2 = node2.GetValue(column.AbsoluteIndex);
        }

        public TreeListNode Node1 { get; private set; }

        public TreeListNode Node2 { get; private set; }

        public object NodeValue1 { get; private set; }

        public object NodeValue2 { get; private set; }

        public int Result { get; set; }
    }

    /// <summary>Lets a handler replace the value shown in a cell.</summary>
    public class GetNodeDisplayValueEventArgs : NodeEventArgs
    {
        public GetNodeDisplayValueEventArgs(TreeListNode node, object value) : base(node)
        {
            this.Value = value;
        }

        public object Value { get; set; }
    }

    /// <summary>While dragging over Node: ImageIndex -1 shows no drop mark on it.</summary>
    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, DragEventArgs dragArgs) : base(node)
        {
            this.DragArgs = dragArgs;
        }

        public DragEventArgs DragArgs { get; private set; }

        public int ImageIndex { get; set; }
    }

    /// <summary>Before a part of a node is painted; Handled true means the default painting is skipped.</summary>
    public class CustomDrawNodeEventArgs : NodeEventArgs
    {
        public CustomDrawNodeEventArgs(TreeListNode node, Rectangle bounds) : base(node)
        {
            this.Bounds = bounds;
        }

        public Rectangle Bounds { get; private set; }

        public bool Handled { get; set; }
    }

    /// <summary>Before a node's expand button is painted; Handled hides it (and it takes no clicks).</summary>
    public class CustomDrawNodeButtonEventArgs : CustomDrawNodeEventArgs
    {
        public CustomDrawNodeButtonEventArgs(TreeListNode node, Rectangle bounds) : base(node, bounds)
        {
        }
    }

    /// <summary>Before a node's check box is painted; Handled hides it (and it takes no clicks).</summary>
    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawNodeEventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(TreeListNode node, Rectangle bounds) : base(node, bounds)
        {
        }
    }

    /// <summary>Before a cell is painted: its text (changeable) and appearance.</summary>
    public class CustomDrawNodeCellEventArgs : CustomDrawNodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode node, Rectangle bounds, AppearanceObject appearance, string cellText)
            : base(node, bounds)
        {
            this.Appearance = appearance;
            this.CellText = cellText;
        }

        public AppearanceObject Appearance { get; private set; }

        public string CellText { get; set; }
    }
}
