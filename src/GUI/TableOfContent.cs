/*
 * Shows a list of style items in a DevExpress tree list and edits the focused entry in a property
 * grid below it. The tree has two layouts: grouped by source file (radio index 0), or as targets
 * that hold named groups of items in drawing order (radio index 1). The private item list is what
 * UpdateContent and UpdateTreeList rebuild every row from. Menu, drag-drop and grid handlers
 * instead move rows in place, renumber TargetIndex, DrawingIndex or SourceIndex on the items, and
 * then raise events for the host. Item rows carry their item in Tag, and sample rows built by
 * AddStyleNode carry the same item.
 */
namespace LANNOLOR.Chart.TOC.GUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.ViewInfo;
    using DevExpress.XtraVerticalGrid.Events;
    using DevExpress.XtraVerticalGrid.Rows;
    using LANNOLOR.Chart.TOC.Interface;
    using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

    /// <summary>
    /// User control for Table of Contents.
    /// </summary>
    public partial class TableOfContent : UserControl
    {
        #region Fields

        /// <summary>
        /// Object handed to the property grid when an empty group row is selected in target mode.
        /// Its TocGroupName holds that row's name, and CellValueChanged writes an edited name into
        /// it before UpdateNode renames the row.
        /// </summary>
        private readonly StyleAppearance _styleAppearanceDummy = new StyleAppearance();

        /// <summary>
        /// One color editor instance, assigned in InitControls to the LineColor, Color and
        /// MarkerColor rows alike.
        /// </summary>
        private readonly RepositoryItemColorPickEdit _repositoryItemColorPickEdit = new RepositoryItemColorPickEdit();

        /// <summary>
        /// Unsorted backing list. AddStyleAppearance and RemoveStyleAppearance replace it with
        /// Concat and Except, so it is a deferred query over earlier sequences rather than a list.
        /// The public getter adds the TargetIndex, DrawingIndex order on top. Except yields each
        /// element only once.
        /// </summary>
        private IEnumerable<IStyleAppearance> _styleAppeareanceList = new List<IStyleAppearance>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TableOfContent"/> class. 
        /// </summary>
        public TableOfContent()
        {
            // InitializeComponent must run first, because InitControls clears and rebuilds the
            // designer's tree columns and grid rows and wires its handlers onto those controls.
            this.InitializeComponent();
            this.InitControls();
        }

        #region Events
        /// <summary>
        /// Occurs when the appearance of an item is changed.
        /// </summary>
        public event EventHandler<TocEventArgs> OnAppearanceChanged;

        /// <summary>
        /// Occurs when an item is to be added.
        /// </summary>
        public event EventHandler OnAddItem;

        /// <summary>
        /// Occurs when the current item is changed.
        /// </summary>
        public event EventHandler OnCurrentItemChanged;

        /// <summary>
        /// Occurs when the group of the current item is changed.
        /// </summary>
        public event EventHandler<TocEventArgs> OnCurrentItemGroupChanged;

        /// <summary>
        /// Occurs when an item is to be removed.
        /// </summary>
        public event EventHandler OnStyleRemoved;

        /// <summary>
        /// Occurs when the drawing order of an item is changed.
        /// </summary>
        public event EventHandler OnSequenceChanged;

        /// <summary>
        /// Occurs when additional objects have been droppend, for e.g. on another object.
        /// </summary>
        public event DragEventHandler OnDroppedObject;
        
        #endregion Events

        #region Properties        

        /// <summary>
        /// Gets or sets a value indicating whether a message box need to confirm before removing some elements from TOC.
        /// </summary>
        [DefaultValue(false)]
        public bool ConfirmDelete { get; set; }

        /// <summary>
        /// Gets or sets the style appearance list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEnumerable<IStyleAppearance> StyleAppeareanceList
        {
            // The ordering query is deferred, so each enumeration sorts by the items' current
            // TargetIndex and then DrawingIndex.
            get
            {
                return _styleAppeareanceList.OrderBy(s => s.TargetIndex).ThenBy(s => s.DrawingIndex);
            }

            // Assigning replaces the list wholesale and rebuilds sample images and every tree row
            // through UpdateContent. A null value is stored, but UpdateContent then returns
            // without touching the tree.
            set
            {
                _styleAppeareanceList = value;
                this.UpdateContent();
            }
        }

        /// <summary>
        /// Gets the style appearance of the current item.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStyleAppearance StyleAppeareanceCurrent
        {
            // Resolves the focused row to an item. An item row or a sample row built by
            // AddStyleNode returns its own Tag. Source, target and group rows resolve to null, as
            // does having no focus at all.
            get
            {
                if (treeListStyles.FocusedNode == null)
                {
                    return null;
                }

                if (treeListStyles.FocusedNode.Tag is IStyleAppearance)
                {
                    return treeListStyles.FocusedNode.Tag as IStyleAppearance;
                }

                // Sample rows recreated by UpdateNode carry no Tag, so this fallback still maps
                // them to their parent item row.
                if (treeListStyles.FocusedNode.ParentNode != null)
                {
                    return treeListStyles.FocusedNode.ParentNode.Tag as IStyleAppearance;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the style appearance group of the current item.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<IStyleAppearance> StyleAppeareanceGroupCurrent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether allow a user to add multiple targets.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowMultipleTargets { get; set; } = false;

        /// <summary>
        /// Gets the layer group names.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<string> Targets
        {
            // Distinct target names in display order. The list is already sorted by TargetIndex
            // and DrawingIndex, and Distinct keeps each name's first occurrence. If T2 has
            // TargetIndex 1 and T1 has 2, the result is [T2, T1].
            get
            {
                return
                    this.StyleAppeareanceList.OrderBy(s => s.TargetIndex)
                        .Select(s => s.Target)
                        .Distinct()
                        .ToList();
            }
        }

        /// <summary>
        /// Gets or sets the title of a target item.
        /// </summary>
        public string TargetItemTitle
        {
            get { return tsmiTarget.Text; }
            // Null or empty titles are ignored, so the caption keeps its last value. A new title
            // renames the Target menu entry, fills the resource pattern for the move-target entry
            // and renames the grid's Target row. That row exists once InitControls has run in the
            // constructor.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                tsmiTarget.Text = value;
                tsmiMoveTargetUpDown.Text = string.Format(Properties.Resources.ContextMenuMoveTargetPattern, value);
                propertyGridControl1.Rows["Target"].Properties.Caption = value;
            }
        } 

        #endregion

        #region Private Properties

        /// <summary>
        /// Object the property grid edits when a non-item row is focused, as used by
        /// FocusedNodeChanged. Item rows yield null. An empty group row in target mode yields
        /// _styleAppearanceDummy named after the row. A source or group row yields its first child
        /// item, and a target row yields the first item of its first group. The grid therefore
        /// edits that first item on behalf of the whole group.
        /// </summary>
        private IStyleAppearanceBase StyleAppearanceMetaCurrent
        {
            get
            {
                // meta IStyleAppearance used by grid control
                // target, source or all visible items
                if (treeListStyles.Selection.Count == 0)
                {
                    return null;
                }

                // a group (a target or a item group) is selected?
                TreeListNode node = treeListStyles.Selection[0];
                if (node.Tag is IStyleAppearance)
                {
                    return null;
                }

                // A childless row in target mode is a group added by 'Add folder node' that has no
                // items yet. The dummy's name is overwritten on every read of this property.
                if (node.Nodes.Count == 0 && radioGroupRepresentation.SelectedIndex == 1) // by target
                {
                    _styleAppearanceDummy.TocGroupName = Convert.ToString(node[0]);
                    return _styleAppearanceDummy;
                }

                if (node.Nodes.Count > 0 && node.Nodes[0].Tag is IStyleAppearance)
                {
                    return (IStyleAppearanceBase) node.Nodes[0].Tag;
                }

                // Target row: first group, then that group's first item. If the first group is
                // empty the result is null, even when later groups hold items.
                if (node.Nodes.Count > 0 && node.Nodes[0].Nodes.Count > 0 && node.Nodes[0].Nodes[0].Tag is IStyleAppearance)
                {
                    return (IStyleAppearanceBase) node.Nodes[0].Nodes[0].Tag; // by target and item group
                }

                return null;
            }
        }
        #endregion Private Properties

        #region Public Methods

        /// <summary>
        /// Sets the current item to a specified style appearance.
        /// </summary>
        /// <param name="styleAppeareanceCurrent">The style appearance.</param>
        public void SetCurrent(IStyleAppearance styleAppeareanceCurrent)
        {
            // Matching is by Name, not by reference, over root rows, their children and their
            // grandchildren. The first match in tree order gets focus. A null argument, or a name
            // found nowhere, leaves focus unchanged.
            if (styleAppeareanceCurrent == null)
            {
                return;
            }

            foreach (TreeListNode node in treeListStyles.Nodes)
            {
                // single item in target
                var style = node.Tag as IStyleAppearance;
                if (style != null && style.Name == styleAppeareanceCurrent.Name)
                {
                    treeListStyles.FocusedNode = node;
                    return;
                }

                foreach (TreeListNode subNode in node.Nodes)
                {
                    // single item in item group
                    style = subNode.Tag as IStyleAppearance;
                    if (style != null && style.Name == styleAppeareanceCurrent.Name)
                    {
                        treeListStyles.FocusedNode = subNode;
                        return;
                    }

                    // multiple items in item group
                    foreach (TreeListNode multiSubNode in subNode.Nodes)
                    {
                        style = multiSubNode.Tag as IStyleAppearance;
                        if (style != null && style.Name == styleAppeareanceCurrent.Name)
                        {
                            treeListStyles.FocusedNode = multiSubNode;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the property panel.
        /// </summary>
        /// <param name="show">True to show, false to hide.</param>
        public void ShowPropertyPanel(bool show)
        {
            // Collapsing Panel2, which InitControls names as the collapsible side, hides the grid.
            // The designer fixes Panel2, so the grid keeps its height when the control is resized.
            splitContainerControl1.Collapsed = !show;
        }

        /// <summary>
        /// Adds the style appearance.
        /// </summary>
        /// <param name="styleAppearance">The style appearance.</param>
        public void AddStyleAppearance(IStyleAppearance styleAppearance)
        {
            // Items without a target go to the resource default target, so target mode always has
            // a root name to put them under.
            if (string.IsNullOrEmpty(styleAppearance.Target))
            {
                styleAppearance.Target = Properties.Resources.TargetNameDafault;
            }

            // The new item draws last: with three items already present it gets DrawingIndex 4.
            // Count() enumerates the deferred list each time it is called.
            styleAppearance.DrawingIndex = _styleAppeareanceList.Count() + 1;
            _styleAppeareanceList = _styleAppeareanceList.Concat(new [] { styleAppearance });
            // Only the new row is added, without a full rebuild, so existing rows keep their
            // state. AddStyleNode also moves focus to the new row.
            this.AddStyleNode(styleAppearance);

            propertyGridControl1.Refresh();

            // Widen the text column to its longest entry and expand every row, as a full rebuild
            // also does.
            treeListStyles.Columns[0].BestFit();
            treeListStyles.ExpandAll();
        }

        /// <summary>
        /// Removes the style appearance.
        /// </summary>
        /// <param name="styleAppearance">The style appearance.</param>
        public void RemoveStyleAppearance(IStyleAppearance styleAppearance)
        {
            // Records each root row without children by its text and position before the rebuild.
            // Such rows have no item behind them, so UpdateTreeList would not recreate them.
            var nodeInfoDictionary = new Dictionary<string, int>();

            foreach (TreeListNode node in treeListStyles.Nodes.Where(n => !n.HasChildren))
            {
                nodeInfoDictionary.Add(Convert.ToString(node[0]), treeListStyles.GetNodeIndex(node));
            }

            // Removal is by reference via Except. UpdateDrawingIndices still walks the old tree,
            // and UpdateContent then rebuilds the tree from the reduced list.
            _styleAppeareanceList = _styleAppeareanceList.Except(new IStyleAppearance[] {styleAppearance});
            this.UpdateDrawingIndices();
            this.UpdateContent();

            // add temporary nodes to retain node order after sorting
            if (radioGroupRepresentation.SelectedIndex == 1) // by target
            {
                // In target mode the recorded roots are appended again and set back to their old
                // positions, so childless targets survive the rebuild in place.
                foreach (var d in nodeInfoDictionary)
                {
                    var node = treeListStyles.AppendNode(new[] {d.Key}, null);
                    treeListStyles.SetNodeIndex(node, d.Value);
                }
            }

            // The host is told only after the tree has been rebuilt, so its handler sees the
            // control without the item.
            this._OnStyleRemoved(styleAppearance);

            // After the rebuild, focus sits on the last row AddStyleNode added, because SetCurrent
            // finds no row for the removed item. If that row has children, focus moves down. By
            // source it moves to the first child. By target, a root first steps to its first
            // group, and focus then goes to that row's first child.
            TreeListNode focusedNode = treeListStyles.FocusedNode;
            if (focusedNode != null)
            {
                if (radioGroupRepresentation.SelectedIndex == 0 && focusedNode.HasChildren) // by source
                {
                    treeListStyles.FocusedNode = focusedNode.Nodes[0];
                }
                else if (radioGroupRepresentation.SelectedIndex == 1) // by target
                {
                    if (focusedNode.Level == 0 && focusedNode.HasChildren)
                    {
                        focusedNode = focusedNode.Nodes[0];
                    }

                    if (focusedNode.HasChildren)
                    {
                        treeListStyles.FocusedNode = focusedNode.Nodes[0];
                    }
                }
            }
        }

        /// <summary>
        /// Removes the style appearance.
        /// </summary>
        /// <param name="styleAppearances">The style appearances.</param>
        public void RemoveStyleAppearance(IEnumerable<IStyleAppearance> styleAppearances)
        {
            // Same steps as the single-item overload, for a whole set of items.
            var nodeInfoDictionary = new Dictionary<string, int>();

            foreach (TreeListNode node in treeListStyles.Nodes.Where(n => !n.HasChildren))
            {
                nodeInfoDictionary.Add(Convert.ToString(node[0]), treeListStyles.GetNodeIndex(node));
            }

            // Materializing the argument once means Except and the event loop below work on the
            // same fixed set instead of re-running a caller's query each time.
            IList<IStyleAppearance> styleApps = styleAppearances as IList<IStyleAppearance> ?? styleAppearances.ToList();
            _styleAppeareanceList = _styleAppeareanceList.Except(styleApps);
            this.UpdateDrawingIndices();
            this.UpdateContent();

            // add temporary nodes to retain node order after sorting
            if (radioGroupRepresentation.SelectedIndex == 1) // by target
            {
                foreach (var d in nodeInfoDictionary)
                {
                    var node = treeListStyles.AppendNode(new[] {d.Key}, null);
                    treeListStyles.SetNodeIndex(node, d.Value);
                }
            }

            // One OnStyleRemoved event is raised per removed item, in the order given.
            foreach (IStyleAppearance styleAppearance in styleApps)
            {
                this._OnStyleRemoved(styleAppearance);
            }

            TreeListNode focusedNode = treeListStyles.FocusedNode;
            if (focusedNode != null)
            {
                if (radioGroupRepresentation.SelectedIndex == 0 && focusedNode.HasChildren) // by source
                {
                    treeListStyles.FocusedNode = focusedNode.Nodes[0];
                }
                else if (radioGroupRepresentation.SelectedIndex == 1) // by target
                {
                    if (focusedNode.Level == 0 && focusedNode.HasChildren)
                    {
                        focusedNode = focusedNode.Nodes[0];
                    }

                    if (focusedNode.HasChildren)
                    {
                        treeListStyles.FocusedNode = focusedNode.Nodes[0];
                    }
                }
            }
        }

        /// <summary>
        /// Updates the content.
        /// </summary>
        public void UpdateContent()
        {
            if (_styleAppeareanceList == null)
            {
                return;
            }

            // Layout is suspended during the rebuild and resumed without forcing an immediate
            // layout pass.
            this.SuspendLayout();
            // ToList takes a snapshot before iterating. Each item with a MapSuite symbology must
            // be a concrete StyleAppearance for the cast. Its sample list is cleared and refilled
            // from the symbology, and stays empty when the symbology type is Unknown.
            foreach (IStyleAppearance style in _styleAppeareanceList.ToList().Where(s => s.MapSuiteSymbology != null))
            {
                ((StyleAppearance) style).MapSuiteSymbologyDetailList.Clear();
                if (style.MapSuiteSymbology.SymbologyType != SymbologyOption.Unknown)
                {
                    ((StyleAppearance) style).MapSuiteSymbologyDetailList.AddRange(
                        MapSuitePresenter.CreateStyleSamples(style.MapSuiteSymbology, TocPresenter.DefaultImageSize.Width,
                            TocPresenter.DefaultImageSize.Height));
                }
            }

            this.UpdateTreeList();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The grid panel starts hidden. The context menu's 'Show property panel' entry or
            // ShowPropertyPanel opens it.
            splitContainerControl1.Collapsed = true;

            // Attach the button editor to the MapSuiteSymbology row. Its button opens the
            // symbology dialog in RepositoryItemButtonEditStyle1_ButtonClick.
            propertyGridControl1.RowsIterator.DoOperation(new SetEditorOperation(repositoryItemButtonEditStyle1));
        }

        /// <summary>
        /// Returns name if the collection lacks it; otherwise it fills pattern with counter 1, 2,
        /// and so on until a value is unused. With names {"Group", "Group 1"}, name "Group" and
        /// pattern "Group {0}", "Group 1" is taken, so the result is "Group 2".
        /// </summary>
        private static string MakeUniqueName(ICollection<string> collection, string name, string pattern)
        {
            string uniqueName = name;
            var counter = 1;

            while (collection.Contains(uniqueName))
            {
                uniqueName = string.Format(pattern, counter);
                counter++;
            }

            return uniqueName;
        }

        #endregion

        #region All Control Events
        /// <summary>
        /// Row visitor run by RowsIterator.DoOperation in OnLoad. It sets the editor only on an
        /// editor row named MapSuiteSymbology and leaves every other row as it is.
        /// </summary>
        private class SetEditorOperation : RowOperation
        {
            private readonly RepositoryItem _assignedRepositoryItem;

            public SetEditorOperation(RepositoryItem repositoryItem)
            {
                _assignedRepositoryItem = repositoryItem;
            }

            public override void Execute(BaseRow row)
            {
                if (row is EditorRow && row.Name == "MapSuiteSymbology")
                {
                    row.Properties.RowEdit = _assignedRepositoryItem;
                }
            }
        }

        /// <summary>
        /// Handles a checkbox click. CheckAll or UncheckAll pushes the new state to every
        /// descendant row, and then the parent and grandparent states are recomputed. An item row
        /// updates its own Visible flag. Any other row sets Visible on the items one and two levels
        /// below it and reports them as one grouped change.
        /// </summary>
        private void TreeListStyles_AfterCheckNode(object sender, NodeEventArgs e)
        {
            bool isChecked = e.Node.Checked;
            if (isChecked)
            {
                e.Node.CheckAll();
            }
            else
            {
                e.Node.UncheckAll();
            }

            UpdateParentNodeCheckState(e.Node);
            UpdateParentNodeCheckState(e.Node.ParentNode);

            var s = e.Node.Tag as IStyleAppearance;
            if (s != null)
            {
                s.Visible = isChecked;
                this._OnAppearanceChanged(s, Trigger.Visible);
                propertyGridControl1.UpdateData();
            }
            else
            {
                var styleApps = new List<IStyleAppearance>();
                foreach (TreeListNode childNode in e.Node.Nodes)
                {
                    s = childNode.Tag as IStyleAppearance;
                    if (s != null)
                    {
                        s.Visible = isChecked;
                        styleApps.Add(s);
                    }

                    foreach (TreeListNode itemNode in childNode.Nodes)
                    {
                        s = itemNode.Tag as IStyleAppearance;
                        if (s != null)
                        {
                            s.Visible = isChecked;
                            styleApps.Add(s);
                        }
                    }
                }

                this._OnAppearanceChanged(styleApps, Trigger.Visible);
                // Focusing the clicked row makes the grid show that row's group object, whose
                // Visible has just changed. UpdateData then refreshes the displayed values.
                treeListStyles.FocusedNode = e.Node;

                propertyGridControl1.UpdateData();
            }
        }

        /// <summary>
        /// The symbology row shows only its edit button, because the value text is blanked when the
        /// cell is drawn.
        /// </summary>
        private void PropertyGridControl1_CustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            if (e.Row.Name == "MapSuiteSymbology" )
            {
                e.CellText = string.Empty;
            }
        }

        /// <summary>
        /// Sets up what the designer does not: event wiring, a three-column tree and all grid rows.
        /// Column 0 holds the visible text. Column 1 is a hidden picture column, and pictures
        /// appear instead as state images from imageCollection1. Column 2 is a hidden sort key:
        /// SourceIndex by source, DrawingIndex by target.
        /// </summary>
        private void InitControls()
        {
            propertyGridControl1.CellValueChanging += this.PropertyGridControl1_CellValueChanging;

            propertyGridControl1.CellValueChanged += this.PropertyGridControl1_CellValueChanged;
            propertyGridControl1.CustomDrawRowValueCell += this.PropertyGridControl1_CustomDrawRowValueCell;

            treeListStyles.BeforeCollapse += this.TreeListStyles_BeforeCollapse;
            treeListStyles.BeforeFocusNode += this.TreeListStyles_BeforeFocusNode;
            treeListStyles.CustomDrawNodeButton += this.TreeListStyles_CustomDrawNodeButton;
            treeListStyles.CalcNodeHeight += this.TreeListStyles_CalcNodeHeight;
            treeListStyles.CustomDrawNodeCell += this.TreeListStyles_CustomDrawNodeCell;
            treeListStyles.CustomDrawNodeCheckBox += this.TreeListStyles_CustomDrawNodeCheckBox;
            treeListStyles.AfterCheckNode += this.TreeListStyles_AfterCheckNode;
            treeListStyles.FocusedNodeChanged += this.TreeListStyles_FocusedNodeChanged;
            treeListStyles.GetNodeDisplayValue += this.TreeListStyles_GetNodeDisplayValue;
            treeListStyles.CalcNodeDragImageIndex += this.TreeListStyles_CalcNodeDragImageIndex;


            repositoryItemButtonEditStyle1.Buttons[0].Caption = Properties.Resources.TitleEditStyle;

            // With AutoNodeHeight off, row height comes from RowHeight and from the CalcNodeHeight
            // handler, which sets hidden rows to zero.
            treeListStyles.RowHeight = 30;
            treeListStyles.OptionsView.ShowHorzLines = false;
            treeListStyles.OptionsView.ShowVertLines = false;
            treeListStyles.OptionsView.ShowCheckBoxes = true;
            treeListStyles.OptionsView.ShowIndicator = false;
            treeListStyles.OptionsView.ShowColumns = false;
            treeListStyles.OptionsBehavior.AutoNodeHeight = false;
            treeListStyles.OptionsBehavior.ResizeNodes = true;
            // DragNodes lets rows be dragged; DragOver and DragDrop decide what a drop does.
            treeListStyles.OptionsBehavior.DragNodes = true;
            treeListStyles.Columns.Clear();
            treeListStyles.Nodes.Clear();

            // Picture editor for column 1. It shares the tree's context menu, so right-clicking a
            // picture opens the same menu.
            var pe = (RepositoryItemPictureEdit)treeListStyles.RepositoryItems.Add("PictureEdit");
            pe.ContextMenuStrip = contextMenuStrip1;
            pe.PictureAlignment = ContentAlignment.MiddleLeft;
            pe.NullText = " "; // space prevents image has been overlap bug in DevExpress

            TreeListColumn col = treeListStyles.Columns.Add();
            col.Visible = true;
            col.OptionsColumn.AllowEdit = false;

            col = treeListStyles.Columns.Add();
            col.Visible = false;
            col.OptionsColumn.AllowEdit = false;
            col.ColumnEdit = pe;

            col = treeListStyles.Columns.Add();
            col.Visible = false;
            col.OptionsColumn.AllowEdit = false;

            // Source-mode order sorts column 2 descending first, so a SourceIndex of 0 sorts above
            // -1 and int.MinValue sorts last. Ties fall back to column 0 through
            // TreeListStyles_CompareNodeValues. RadioGroupRepresentation_SelectedIndexChanged
            // installs the same order again.
            treeListStyles.Columns[2].SortIndex = 0;
            treeListStyles.Columns[2].SortMode = ColumnSortMode.Value;
            treeListStyles.Columns[2].SortOrder = SortOrder.Descending;

            treeListStyles.Columns[0].SortIndex = 1;
            treeListStyles.Columns[0].SortMode = ColumnSortMode.Custom;
            treeListStyles.Columns[0].SortOrder = SortOrder.Ascending;
            treeListStyles.CompareNodeValues += TreeListStyles_CompareNodeValues;

            treeListStyles.Columns[0].ColumnEdit = new RepositoryItemMemoEdit();
            
            treeListStyles.Columns[0].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

            propertyGridControl1.Appearance.ReadOnlyRow.ForeColor = SystemColors.GrayText;
            // Boolean properties such as Visible get a check box editor.
            propertyGridControl1.DefaultEditors.Add(typeof(bool), new RepositoryItemCheckEdit());
          
            // Rows are created by field name and bound to properties of the grid's SelectedObject.
            // Each row's Name is the key used by the Rows[...] lookups in FocusedNodeChanged and
            // TargetItemTitle.
            propertyGridControl1.Rows.Clear();

            var row = new EditorRow("TocSource") { Name = "TocSource" };
            row.Properties.Caption = Properties.Resources.CaptionSource;
            row.Properties.ReadOnly = true;
            propertyGridControl1.Rows.Add(row);

            // The Target row's combo box items are refilled from Targets in FocusedNodeChanged
            // when multiple targets are allowed.
            row = new EditorRow("Target") { Name = "Target" };
            row.Properties.Caption = TargetItemTitle;
            row.Properties.RowEdit = new RepositoryItemComboBox();
            propertyGridControl1.Rows.Add(row);

            row = new EditorRow("Name") { Name = "Name" };
            row.Properties.Caption = Properties.Resources.CaptionName;
            row.Properties.ReadOnly = true;
            propertyGridControl1.Rows.Add(row);

            row = new EditorRow("Title") { Name = "Title" };
            row.Properties.Caption = Properties.Resources.CaptionTitle;
            row.Properties.RowEdit = new RepositoryItemMemoEdit();
            propertyGridControl1.Rows.Add(row);

            row = new EditorRow("Visible") { Name = "Visible" };
            row.Properties.Caption = Properties.Resources.CaptionVisible;
            propertyGridControl1.Rows.Add(row);

            row = new EditorRow("TocGroupName") { Name = "TocGroupName" };
            row.Properties.Caption = Properties.Resources.CaptionTocGroupName;
            propertyGridControl1.Rows.Add(row);

            // Appearance rows are children of this category. FocusedNodeChanged shows only those
            // that fit the focused item's shape type.
            var cRow = new CategoryRow(Properties.Resources.ChapterAppearance) { Name = "Appearance" };
            propertyGridControl1.Rows.Add(cRow);

            row = new EditorRow("MapSuiteSymbology") { Name = "MapSuiteSymbology" };
            row.Properties.ReadOnly = true;
            row.Properties.Caption = Properties.Resources.CaptionMapSuiteSymbology;
            cRow.ChildRows.Add(row);

            row = new EditorRow("LineColor") {Name = "LineColor"};
            row.Properties.Caption = Properties.Resources.CaptionLineColor;
            row.Properties.RowEdit = _repositoryItemColorPickEdit;
            cRow.ChildRows.Add(row);

            row = new EditorRow("Color") {Name = "Color"};
            row.Properties.Caption = Properties.Resources.CaptionColor;
            row.Properties.RowEdit = _repositoryItemColorPickEdit;
            cRow.ChildRows.Add(row);

            row = new EditorRow("Width") {Name="Width"};
            row.Properties.Caption = Properties.Resources.CaptionWidth;
            cRow.ChildRows.Add(row);

            row = new EditorRow("Size") {Name = "Size"};
            row.Properties.Caption = Properties.Resources.CaptionSize;
            cRow.ChildRows.Add(row);

            row = new EditorRow("DashStyle") { Name = "DashStyle" };
            row.Properties.Caption = Properties.Resources.CaptionDashStyle;
            cRow.ChildRows.Add(row);

            row = new EditorRow("PointStyle") { Name = "PointStyle" };
            row.Properties.Caption = Properties.Resources.CaptionPointStyle;
            cRow.ChildRows.Add(row);

            row = new EditorRow("ShowMarker") {Name = "ShowMarker"};
            row.Properties.Caption = Properties.Resources.CaptionShowMarker;
            cRow.ChildRows.Add(row);

            row = new EditorRow("MarkerStyle") { Name = "MarkerStyle" };
            row.Properties.Caption = Properties.Resources.CaptionMarkerStyle;
            cRow.ChildRows.Add(row);

            row = new EditorRow("MarkerColor") { Name = "MarkerColor" };
            row.Properties.Caption = Properties.Resources.CaptionMarkerColor;
            row.Properties.RowEdit = _repositoryItemColorPickEdit;
            cRow.ChildRows.Add(row);

            row = new EditorRow("MarkerSize") { Name = "MarkerSize" };
            row.Properties.Caption = Properties.Resources.CaptionMarkerSize;
            cRow.ChildRows.Add(row);

            row = new EditorRow("MarkerFillStyle") { Name = "MarkerFillStyle" };
            row.Properties.Caption = Properties.Resources.CaptionMarkerFillStyle;
            cRow.ChildRows.Add(row);

            // panel layout
            splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel2;

            // context menu strip layout
            tsmiAddItem.Image = imageCollection1.Images["additem_16x16.png"];
            // Images are looked up by the key names the designer gave them when filling
            // imageCollection1.
            tsmiMoveToTop.Image = imageCollection1.Images["moveup_16x16.png"];
            tsmiMoveUp.Image = imageCollection1.Images["moveup_16x16.png"];
            tsmiMoveDown.Image = imageCollection1.Images["movedown_16x16.png"];
            tsmiRemoveItem.Image = imageCollection1.Images["delete_16x16.png"];
            tsmiMoveTargetUp.Image = imageCollection1.Images["moveup_16x16.png"];
            tsmiMoveTargetDown.Image = imageCollection1.Images["movedown_16x16.png"];

            // StateImageList
            treeListStyles.StateImageList = imageCollection1;
        }

        /// <summary>
        /// Custom comparison for column 0. Sample rows (level 2 by source, level 3 by target) under
        /// an item with a MapSuite symbology compare as equal instead of by text. All other rows
        /// compare their texts ordinally, so uppercase sorts before lowercase: "Roads" comes before
        /// "lakes".
        /// </summary>
        private void TreeListStyles_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            if (((radioGroupRepresentation.SelectedIndex == 0 && e.Node1.Level == 2 && e.Node2.Level == 2)) || 
                (radioGroupRepresentation.SelectedIndex == 1 && e.Node1.Level == 3 && e.Node2.Level == 3))
            {
                var styleMulti = e.Node1.ParentNode.Tag as IStyleAppearance;
                if (styleMulti != null && styleMulti.MapSuiteSymbology != null)
                {
                    e.Result = 0;
                    return;
                }
            }

            e.Result = string.CompareOrdinal(e.NodeValue1.ToString(), e.NodeValue2.ToString());
        }

        /// <summary>
        /// This handler and BeforeFocusNode, CustomDrawNodeButton, CalcNodeHeight,
        /// CustomDrawNodeCell and CustomDrawNodeCheckBox apply the same two hiding rules. In target
        /// mode with a single root, that root is hidden. Any level-1 row whose text is null or
        /// empty is hidden regardless of mode; by target that is the group of items without a
        /// TocGroupName. Hidden rows cannot collapse or take focus, draw nothing and get zero
        /// height.
        /// </summary>
        private void TreeListStyles_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // don't allow to collapse root node for single item in target in target mode
            if (e.Node.Level == 0 && radioGroupRepresentation.SelectedIndex == 1 && e.Node.TreeList.Nodes.Count == 1)
            {
                e.CanCollapse = false;
            }

            // don't allow to collapse single item node in target in target mode
            if (e.Node.Level == 1)
            {
                if (e.Node.GetValue(0) == null || e.Node.GetValue(0).ToString() == string.Empty)
                {
                    e.CanCollapse = false;
                }
            }
        }

        /// <summary>
        /// A null row is refused outright; otherwise the hiding rules described at BeforeCollapse
        /// apply.
        /// </summary>
        private void TreeListStyles_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            if (e.Node == null)
            {
                e.CanFocus = false;
                return;
            }

            // don't allow to focus root node for single item in target in target mode
            if (e.Node.Level == 0 && radioGroupRepresentation.SelectedIndex == 1 && e.Node.TreeList.Nodes.Count == 1)
            {
                e.CanFocus = false;
            }

            // don't allow to focus single item node in target in target mode
            if (e.Node.Level == 1)
            {
                if (e.Node.GetValue(0) == null || e.Node.GetValue(0).ToString() == string.Empty)
                {
                    e.CanFocus = false;
                }
            }
        }

        /// <summary>
        /// Handled suppresses the expand button for the hidden rows.
        /// </summary>
        private void TreeListStyles_CustomDrawNodeButton(object sender, CustomDrawNodeButtonEventArgs e)
        {
            // don't show expand button for root node for single item in target in target mode
            if (e.Node.Level == 0 && radioGroupRepresentation.SelectedIndex == 1 && e.Node.TreeList.Nodes.Count == 1)
            {
                e.Handled = true;
            }

            // don't show expand button for single item node in target in target mode
            if (e.Node.Level == 1)
            {
                if (e.Node.GetValue(0) == null || e.Node.GetValue(0).ToString() == string.Empty)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Zero height is what removes these rows from view. RecalculateLeftOffset then takes away
        /// their indentation.
        /// </summary>
        private void TreeListStyles_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
        {
            // set height to zero for single item in target in target mode
            if (e.Node.Level == 0 && radioGroupRepresentation.SelectedIndex == 1 && e.Node.TreeList.Nodes.Count == 1)
            {
                e.NodeHeight = 0;
            }

            // set height to zero for single item in target in target mode
            if (e.Node.Level == 1)
            {
                if (e.Node.GetValue(0) == null || e.Node.GetValue(0).ToString() == string.Empty)
                {
                    e.NodeHeight = 0;
                }
            }
        }

        /// <summary>
        /// Only target mode renumbers. First, every item gets its target's position in Targets,
        /// starting at 1. Then each target's items are numbered 1, 2, 3 in tree order across its
        /// groups, written both to DrawingIndex and to column 2. Target A with groups G1 [a, b] and
        /// G2 [c] gives a=1, b=2, c=3, and the next target starts again at 1.
        /// </summary>
        private void UpdateDrawingIndices()
        {
            if (radioGroupRepresentation.SelectedIndex != 1)
            {
                return;
            }

            var targetIndex = 1;
            // Targets is ordered by the indices as they stand, so this keeps the current target
            // order and closes gaps: indices 3 and 7 become 1 and 2.
            foreach (var target in Targets)
            {
                foreach (var s in
                         StyleAppeareanceList.Where(s => s.Target == target))
                {
                    s.TargetIndex = targetIndex;
                }

                targetIndex++;
            }

            var drawingIndex = 0;
            foreach (TreeListNode parentNode in treeListStyles.Nodes)
            {
                drawingIndex = 0;
                foreach (TreeListNode childNode in parentNode.Nodes)
                {
                    // Only level-2 rows, the items, are counted; sample rows below them are not
                    // visited.
                    foreach (TreeListNode itemNode in childNode.Nodes)
                    {
                        var style = itemNode.Tag as IStyleAppearance;
                        if (style != null)
                        {
                            ++drawingIndex;
                            style.DrawingIndex = drawingIndex;
                            itemNode[2] = style.DrawingIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the selected row in place after one property changed, without rebuilding the
        /// tree, and only for a single selection. A selected sample row is replaced by its item
        /// row, remembering its position. With no item, meaning a group-like row, only Visible and
        /// TocGroupName are handled, through the grid's group object. For an item, the trigger may
        /// move the row, and the picture and sample rows are always regenerated.
        /// </summary>
        private void UpdateNode(Trigger trigger)
        {
            // update source
            if (treeListStyles.Selection.Count != 1)
            {
                return;
            }

            IStyleAppearance style = this.StyleAppeareanceCurrent;

            TreeListNode node = treeListStyles.Selection[0];
            int indexOfSingleNode = -1;

            // A sample row: remember which sample it was and work on the item row above it.
            if (node.ParentNode != null && node.ParentNode.Tag is IStyleAppearance)
            {
                indexOfSingleNode = node.ParentNode.Nodes.IndexOf(node);
                node = node.ParentNode;
            }

            // zero items
            if (style == null)
            {
                // Visible: the group object's flag, taken from the first item or the dummy, is
                // copied to this row's checkbox and to the rows and items below it, down to two
                // levels. TocGroupName: the row is renamed and each child row's item gets the name
                // held by the dummy.
                switch (trigger)
                {
                    case Trigger.Visible:
                        node.CheckState = StyleAppearanceMetaCurrent.Visible ? CheckState.Checked : CheckState.Unchecked;
                        foreach (TreeListNode childNode in node.Nodes)
                        {
                            childNode.CheckState = StyleAppearanceMetaCurrent.Visible ? CheckState.Checked : CheckState.Unchecked;
                            var itemStyle = childNode.Tag as IStyleAppearance;
                            if (itemStyle != null)
                            {
                                itemStyle.Visible = StyleAppearanceMetaCurrent.Visible;
                            }
                            else
                            {
                                foreach (TreeListNode itemNode in childNode.Nodes)
                                {
                                    itemNode.CheckState = StyleAppearanceMetaCurrent.Visible ? CheckState.Checked : CheckState.Unchecked;
                                    itemStyle = itemNode.Tag as IStyleAppearance;
                                    if (itemStyle != null)
                                    {
                                        itemStyle.Visible = StyleAppearanceMetaCurrent.Visible;
                                    }
                                }
                            }
                        }

                        UpdateParentNodeCheckState(node);
                        break;
                    case Trigger.TocGroupName:
                        node[0] = _styleAppearanceDummy.TocGroupName;
                        foreach (TreeListNode childNode in node.Nodes)
                        {
                            ((IStyleAppearance)childNode.Tag).TocGroupName = _styleAppearanceDummy.TocGroupName;
                        }
                        break;
                }
                return;
            }            

            // mapsuite symbology
            var styles = new List<MapSuiteSymbologyDetail>();
            Image image = null;
            // The item row's single picture is a generated sample for a plain style, or the only
            // sample of a single-sample symbology. It is null when the symbology yields several
            // samples, which become child rows below.
            if (style.MapSuiteSymbology == null)
            {
                image = TocPresenter.CreateSampleImage(style, TocPresenter.DefaultImageSize.Width, TocPresenter.DefaultImageSize.Height);
            }
            else
            {
                styles = MapSuitePresenter.CreateStyleSamples(style.MapSuiteSymbology, TocPresenter.DefaultImageSize.Width, TocPresenter.DefaultImageSize.Height);
                if (styles.Count == 1)
                {
                    image = styles[0].Image;
                }
            }

            switch (trigger)
            {
                case Trigger.Visible:
                    // Visible mirrors the flag on the checkbox, then recomputes the parent and
                    // grandparent states.
                    node.Checked = style.Visible;
                    UpdateParentNodeCheckState(node);
                    UpdateParentNodeCheckState(node.ParentNode);
                    break;
                case Trigger.Title:
                    // The row text is the Title only in target mode; by source the row shows Name.
                    if (radioGroupRepresentation.SelectedIndex == 1)
                    {
                        node[0] = style.Title;
                    }
                    break;
                case Trigger.TocGroupName:
                    if (radioGroupRepresentation.SelectedIndex == 1)
                    {
                        // The item row moves to the sibling group with the new name under the same
                        // target, or to a new group appended there. The old group is removed when
                        // left empty; otherwise its check state is recomputed from its first
                        // remaining row.
                        var oldGroupNode = node.ParentNode;
                        if (oldGroupNode != null)
                        {
                            var newTocGroupNode = treeListStyles.FindNode(
                                n => n.ParentNode == oldGroupNode.ParentNode && Equals(n[0], style.TocGroupName)) ??
                                                  treeListStyles.AppendNode(new object[] {style.TocGroupName, null, style.DrawingIndex},
                                                      oldGroupNode.ParentNode);

                            treeListStyles.MoveNode(node, newTocGroupNode);
                            UpdateParentNodeCheckState(node);
                            UpdateParentNodeCheckState(node.ParentNode);
                            if (!oldGroupNode.HasChildren)
                            {
                                oldGroupNode.ParentNode.Nodes.Remove(oldGroupNode);
                            }
                            else
                            {
                                UpdateParentNodeCheckState(oldGroupNode.FirstNode);
                            }

                            this.RecalculateLeftOffset();
                        }
                    }
                    break;
                case Trigger.Target:
                    if (radioGroupRepresentation.SelectedIndex == 1)
                    {
                        // Find or append the target root, then the group named after the item's
                        // TocGroupName inside that target, and move the row there. An old group
                        // left empty is removed.
                        var oldGroupNode = node.ParentNode;
                        var newTargetNode = treeListStyles.FindNode(
                                n => n.Level == 0 && Equals(n[0], style.Target)) ??
                                                  treeListStyles.AppendNode(new object[] { style.Target, null, null }, null);
                        var newTocGroupNode = treeListStyles.FindNode(
                                n => n.Level == 1 && Equals(n[0], style.TocGroupName) && n.ParentNode[0] != null && string.Equals(n.ParentNode[0].ToString(), style.Target)) ??
                                                        treeListStyles.AppendNode(new object[] { style.TocGroupName },
                                                                    newTargetNode);

                        treeListStyles.MoveNode(node, newTocGroupNode);
                        UpdateParentNodeCheckState(node);
                        UpdateParentNodeCheckState(node.ParentNode);
                        if (oldGroupNode != null)
                        {
                            if (!oldGroupNode.HasChildren)
                            {
                                oldGroupNode.ParentNode.Nodes.Remove(oldGroupNode);
                            }
                            else
                            {
                                UpdateParentNodeCheckState(oldGroupNode.FirstNode);
                            }
                        }

                        this.RecalculateLeftOffset();
                    }
                    break;
            }

            // For every trigger: reset the picture, append it to the state image collection and
            // point the row at that newest entry. Then drop and recreate the sample rows.
            // Recreated sample rows get no Tag, and StyleAppeareanceCurrent maps them through
            // their parent.
            node[1] = image;
            imageCollection1.AddImage(image);
            node.StateImageIndex = imageCollection1.Images.Count - 1;
            node.Nodes.Clear();
            if (style.MapSuiteSymbology != null && styles.Count > 1)
            {
                foreach (var s in styles)
                {
                    var multiNode = treeListStyles.AppendNode(new object[] { s.Description, s.Image }, node);
                    imageCollection1.AddImage(s.Image);
                    multiNode.StateImageIndex = imageCollection1.Images.Count - 1;
                }
            }

            // Restore selection at the same sample position, clamped to the new count, or on the
            // item row. If the third of three samples was selected and two remain, Min(2, 1)
            // selects the second.
            if (indexOfSingleNode >= 0)
            {
                node.Nodes.ElementAt(Math.Min(indexOfSingleNode, node.Nodes.Count - 1)).Selected = true;
            }
            else
            {
                node.Selected = true;
            }
        }

        /// <summary>
        /// Before a Target edit is committed, every item without a positive TargetIndex is given
        /// one. CellValueChanged can then adopt an existing index from the destination target.
        /// </summary>
        private void PropertyGridControl1_CellValueChanging(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            switch (e.Row.Properties.FieldName)
            {
                case "Target":
                    this.InitTargetIndices();
                    break;
            }
        }

        /// <summary>
        /// Maps the edited field to a Trigger, which stays Unknown for fields not listed here.
        /// UpdateNode adjusts the tree before the host is told.
        /// </summary>
        private void PropertyGridControl1_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            Trigger trigger = Trigger.Unknown;
            switch (e.Row.Properties.FieldName)
            {
                case "Visible":
                    trigger = Trigger.Visible;
                    break;
                case "Title":
                    trigger = Trigger.Title;
                    break;
                case "TocGroupName":
                    _styleAppearanceDummy.TocGroupName = Convert.ToString(e.Value);
                    trigger = Trigger.TocGroupName;
                    break;
                case "Size":
                    trigger = Trigger.Size;
                    break;
                case "Width":
                    trigger = Trigger.Width;
                    break;
                case "Color":
                    trigger = Trigger.Color;
                    break;
                case "LineColor":
                    trigger = Trigger.LineColor;
                    break;
                case "PointStyle":
                    trigger = Trigger.PointStyle;
                    break;
                case "DashStyle":
                    trigger = Trigger.DashStyle;
                    break;
                case "ShowMarker":
                    trigger = Trigger.ShowMarker;
                    break;
                case "MarkerColor":
                    trigger = Trigger.MarkerColor;
                    break;
                case "MarkerSize":
                    trigger = Trigger.MarkerSize;
                    break;
                case "MarkerStyle":
                    trigger = Trigger.MarkerStyle;
                    break;
                case "MarkerFillStyle":
                    trigger = Trigger.MarkerFillStyle;
                    break;
                case "Target":
                    trigger = Trigger.Target;
                    break;
            }

            this.UpdateNode(trigger);

            if (this.StyleAppeareanceCurrent != null)
            {
                this._OnAppearanceChanged(this.StyleAppeareanceCurrent, trigger);

                // A Target change adopts the TargetIndex of an item already in the new target: the
                // first one whose index differs from this item's and is not negative. Without one,
                // the old index stays. All indices are then renumbered, and the host gets a
                // sequence change and a Visible change for this item.
                if (trigger == Trigger.Target)
                {
                    var possibleTargetIndexList = StyleAppeareanceList.Where(s => s.Target == this.StyleAppeareanceCurrent.Target && s.TargetIndex != this.StyleAppeareanceCurrent.TargetIndex && s.TargetIndex > -1).ToList();
                    if (possibleTargetIndexList.Any())
                    {
                        this.StyleAppeareanceCurrent.TargetIndex = possibleTargetIndexList[0].TargetIndex;
                    }

                    this.UpdateDrawingIndices();
                    this._OnSequenceChanged();
                    this._OnAppearanceChanged(new List<IStyleAppearance> { this.StyleAppeareanceCurrent }, Trigger.Visible);
                }
            }
            else
            {
                // A group-like row is selected: whatever field changed, the row's checkbox state
                // is copied into Visible on the items one or two levels below. All of those items
                // are reported as one Visible change.
                if (treeListStyles.Selection.Count == 0)
                {
                    return;
                }

                TreeListNode node = treeListStyles.Selection[0];
                var nodeAppearance = new List<IStyleAppearance>();
                foreach (TreeListNode childNode in node.Nodes)
                {
                    var style = childNode.Tag as IStyleAppearance;
                    if (style != null)
                    {
                        style.Visible = node.Checked;
                        nodeAppearance.Add(style);
                    }
                    else
                    {
                        foreach (TreeListNode itemNode in childNode.Nodes)
                        {
                            style = itemNode.Tag as IStyleAppearance;
                            if (style == null)
                            {
                                continue;
                            }

                            style.Visible = node.Checked;
                            nodeAppearance.Add(style);
                        }
                    }
                }

                this._OnAppearanceChanged(nodeAppearance, Trigger.Visible);
            }
        }

        /// <summary>
        /// Single-item notification with the item itself as sender; a null item raises nothing.
        /// </summary>
        private void _OnAppearanceChanged(IStyleAppearance style, Trigger trigger)
        {
            if (this.OnAppearanceChanged != null && style != null)
            {
                this.OnAppearanceChanged(style, new TocEventArgs(trigger));
            }
        }

        /// <summary>
        /// Grouped notification with the list as sender. The grouping follows the current mode and
        /// stays Unknown if no mode is selected.
        /// </summary>
        private void _OnAppearanceChanged(IEnumerable<IStyleAppearance> styleAppeareanceGroup, Trigger trigger)
        {
            if (this.OnAppearanceChanged != null && styleAppeareanceGroup != null)
            {
                var grouping = Grouping.Unknown;
                if (radioGroupRepresentation.SelectedIndex == 0)
                {
                    grouping = Grouping.Source;
                }
                else if (radioGroupRepresentation.SelectedIndex == 1)
                {
                    grouping = Grouping.Group;
                }

                this.OnAppearanceChanged(styleAppeareanceGroup, new TocEventArgs(trigger, grouping));
            }
        }

        /// <summary>
        /// The sender is the removed item.
        /// </summary>
        private void _OnStyleRemoved(IStyleAppearance style)
        {
            if (this.OnStyleRemoved != null)
            {
                this.OnStyleRemoved(style, new EventArgs());
            }
        }

        /// <summary>
        /// Three cases. A focused row that resolves to an item removes that item. A source row, by
        /// source, removes every item from that source. A group row, by target, removes that
        /// group's items in that target. With ConfirmDelete set, a Yes/No box appears with No as
        /// the default button; without it, removal happens at once.
        /// </summary>
        private void TsmiRemoveItem_Click(object sender, EventArgs e)
        {
            IStyleAppearance currentItem = this.StyleAppeareanceCurrent;

            if (currentItem != null)
            {
                // a single item
                string message = string.Format(Properties.Resources.RemoveItemConfirmation,
                    radioGroupRepresentation.SelectedIndex == 0 ? currentItem.Name : currentItem.Title);

                if (!this.ConfirmDelete || MessageBox.Show(message, Properties.Resources.Title,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                    DialogResult.Yes)
                {
                    this.RemoveStyleAppearance(currentItem);
                }
            }
            else if (radioGroupRepresentation.SelectedIndex == 0) // group, removal by source
            {
                // The raw column-0 value is the full TocSource rather than the file name the row
                // displays, so it matches TocSource exactly.
                string sourceName = Convert.ToString(treeListStyles.Selection[0][0]);
                string message = string.Format(Properties.Resources.RemoveItemsFromSourceConfirmation, sourceName);

                if (!this.ConfirmDelete || MessageBox.Show(message, Properties.Resources.Title,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                    DialogResult.Yes)
                {
                    var styleApps = _styleAppeareanceList.Where(s => s.TocSource == sourceName);
                    this.RemoveStyleAppearance(styleApps);
                }
            }
            else if (radioGroupRepresentation.SelectedIndex == 1) // group, removal by item group
            {
                string groupName = Convert.ToString(treeListStyles.Selection[0][0]);
                // RootNode is the target row, so a group with the same name in another target is
                // not affected.
                string targetName = Convert.ToString(treeListStyles.Selection[0].RootNode[0]);
                List<IStyleAppearance> styleApps =
                    _styleAppeareanceList.Where(s => s.TocGroupName == groupName && s.Target == targetName).ToList();
                string message = string.Format(Properties.Resources.RemoveItemsFromGroupConfirmation,
                    groupName);

                // An empty group skips the prompt. Removing no items still rebuilds the tree, and
                // a rebuild never recreates empty groups, so the group row disappears.
                if (!this.ConfirmDelete || !styleApps.Any() || MessageBox.Show(message, Properties.Resources.Title,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                    DialogResult.Yes)
                {
                    this.RemoveStyleAppearance(styleApps);
                }
            }            
        }

        /// <summary>
        /// Keeps the grid panel in step with the menu check, which the Opening handler sets from
        /// the panel's state.
        /// </summary>
        private void TsmiShowPropertyPanel_CheckedChanged(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem)sender;
            splitContainerControl1.Collapsed = !tsmi.Checked;
        }

        /// <summary>
        /// Decides, per right-click, which entries apply. The menu is cancelled unless the pointer
        /// is over a row. By source it offers add item, the favorite entries and remove. By target
        /// it offers add folder node, move up and down, the target entries and remove.
        /// </summary>
        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            var htInfo = treeListStyles.CalcHitInfo(treeListStyles.PointToClient(MousePosition));
            if (htInfo.Node == null)
            {
                e.Cancel = true;
                return;
            }

            TreeListNode selectedNode = treeListStyles.Selection[0];
            if (selectedNode == null)
            {
                e.Cancel = true;
                return;
            }

            toolTipController1.HideHint();

            tsmiAddItem.Visible = (radioGroupRepresentation.SelectedIndex == 0);
            tsmiAddFolderNode.Visible = (radioGroupRepresentation.SelectedIndex == 1);
            toolStripSeparator1.Visible = (radioGroupRepresentation.SelectedIndex == 1);
            tsmiMoveToTop.Visible = (radioGroupRepresentation.SelectedIndex == 0);
            // Move up and down apply to group and item rows by target. They are disabled at either
            // end of their sibling list and for sample rows at level 3.
            tsmiMoveUp.Visible = (radioGroupRepresentation.SelectedIndex == 1) && (selectedNode.Level > 0);
            tsmiMoveDown.Visible = (radioGroupRepresentation.SelectedIndex == 1) && (selectedNode.Level > 0);

            tsmiMoveUp.Enabled = selectedNode.Level < 3 && selectedNode.PrevNode != null;
            tsmiMoveDown.Enabled = selectedNode.Level < 3 && selectedNode.NextNode != null;

            bool removable = false;
            bool show = false;
            bool hide = false;
            var selectedStyle = selectedNode.Tag as IStyleAppearance;
            if (selectedStyle != null)
            {
                // Sample rows share their item's tag. They are excluded here so the favourite and
                // remove entries apply only to the item row (level 1 by source, level 2 by target).
                if (selectedStyle.MapSuiteSymbology == null || (selectedStyle.MapSuiteSymbology != null && selectedNode.Level < 2 + radioGroupRepresentation.SelectedIndex))
                {
                    // SourceIndex 0 marks the top favorite and int.MinValue a non-favorite.
                    // 'Favorite, move to top' is enabled for any index below 0. The other entry
                    // shows for any index above int.MinValue.
                    show = selectedStyle.SourceIndex < 0;
                    hide = selectedStyle.SourceIndex > int.MinValue;
                    removable = selectedStyle.AllowRemoveFromToc;
                }
            }
            else
            {
                // A source or group row is removable only if every item row directly below it
                // allows removal; rows without an item are skipped.
                if (selectedNode.Level == 0 && radioGroupRepresentation.SelectedIndex == 0) // source
                {
                    removable = true;
                    foreach (TreeListNode subNode in selectedNode.Nodes)
                    {
                        var style = subNode.Tag as IStyleAppearance;
                        if (style == null || style.AllowRemoveFromToc)
                        {
                            continue;
                        }

                        removable = false;
                        break;
                    }
                }
                else if (selectedNode.Level == 1 && radioGroupRepresentation.SelectedIndex == 1) // by item group
                {
                    removable = true;
                    foreach (TreeListNode subNode in selectedNode.Nodes)
                    {
                        var style = subNode.Tag as IStyleAppearance;
                        if (style == null || style.AllowRemoveFromToc)
                        {
                            continue;
                        }

                        removable = false;
                        break;
                    }
                }
            }

            tsmiMoveToTop.Enabled = show;
            tsmiMoveToBottom.Visible = (hide) && (radioGroupRepresentation.SelectedIndex == 0);
            tsmiRemoveItem.Enabled = removable;

            tsmiShowEditPanel.Checked = !splitContainerControl1.Collapsed;

            if (radioGroupRepresentation.SelectedIndex == 0)
            {
                tsmiTarget.Visible = false;
                tsmiMoveToTarget.Visible = false;
                tsmiMoveTargetUpDown.Visible = false;
            }
            else if (radioGroupRepresentation.SelectedIndex == 1) // by target, target
            {
                // By target, the Target entry needs a focused item and AllowMultipleTargets. 'Move
                // target' appears only on root rows and is disabled at the first or last root.
                tsmiTarget.Visible = StyleAppeareanceCurrent != null && AllowMultipleTargets;
                tsmiMoveToTarget.Visible = Targets.Count > 1;
                tsmiMoveTargetUpDown.Visible = (selectedNode.Level == 0);
                tsmiMoveTargetUp.Enabled = treeListStyles.Nodes.IndexOf(selectedNode) > 0;
                tsmiMoveTargetDown.Enabled = treeListStyles.Nodes.IndexOf(selectedNode) < (treeListStyles.Nodes.Count - 1);
            }

            // The 'Move to' submenu is rebuilt each time with every target except the current
            // item's. Each entry carries its target name in Tag for OnMoveToTargetClick.
            tsmiMoveToTarget.DropDownItems.Clear();
            foreach (string target in Targets)
            {
                if (StyleAppeareanceCurrent != null && target != StyleAppeareanceCurrent.Target)
                {
                    var tsmi = new ToolStripMenuItem(target, null, OnMoveToTargetClick) { Tag = target };
                    tsmiMoveToTarget.DropDownItems.Add(tsmi);
                }
            }
        }

        /// <summary>
        /// Switching mode rebuilds the tree. Sorting is cleared, and only source mode installs its
        /// column sort again. By target, rows therefore stay in the order UpdateTreeList adds them:
        /// TargetIndex, then DrawingIndex.
        /// </summary>
        private void RadioGroupRepresentation_SelectedIndexChanged(object sender, EventArgs e)
        {
            var radioGroup = sender as RadioGroup;
            if (radioGroup == null)
            {
                return;
            }

            treeListStyles.BeginSort();
            treeListStyles.ClearSorting();
            switch (radioGroup.SelectedIndex)
            {
                case 0: // by source
                    treeListStyles.Columns[2].SortIndex = 0;
                    treeListStyles.Columns[2].SortMode = ColumnSortMode.Value;
                    treeListStyles.Columns[2].SortOrder = SortOrder.Descending;

                    treeListStyles.Columns[0].SortIndex = 1;
                    treeListStyles.Columns[0].SortMode = ColumnSortMode.Custom;
                    treeListStyles.Columns[0].SortOrder = SortOrder.Ascending;
                    break;
            }

            this.UpdateTreeList();
            treeListStyles.EndSort();

            // Focus goes to the first root row and descends through first children up to two
            // levels. By target that is the first item of the first group of the first target.
            if (treeListStyles.Nodes.Count > 0)
            {
                TreeListNode node = treeListStyles.Nodes[0]; // group level
                if (node.HasChildren)
                {
                    node = node.Nodes[0]; // target or multisymbol
                    if (node.HasChildren)
                    {
                        node = node.Nodes[0]; // drawing order
                    }
                }

                treeListStyles.FocusedNode = node;
            }
        }

        /// <summary>
        /// Cell tooltips. A source row shows the full TocSource of its first item, while the row
        /// itself shows only the file name. An item row shows its source and name on two lines.
        /// Other rows get none.
        /// </summary>
        private void ToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            var tree = e.SelectedControl as TreeList;

            if (tree != null)
            {
                var hi = tree.CalcHitInfo(e.ControlMousePosition);
                if (hi.HitInfoType == HitInfoType.Cell)
                {
                    TreeListNode node = hi.Node;
                    var toolTipTreeListInfo = new TreeListCellToolTipInfo(node, hi.Column, null);
                    if (radioGroupRepresentation.SelectedIndex == 0 && node.Level == 0)
                    {
                        // source
                        var source = ((IStyleAppearance)node.Nodes[0].Tag).TocSource;

                        e.Info = new ToolTipControlInfo(toolTipTreeListInfo, $"{source}");
                    }
                    else if ((radioGroupRepresentation.SelectedIndex == 0 && node.Level == 1)
                        || (radioGroupRepresentation.SelectedIndex == 1 && node.Level == 2)) // by item group, style
                    {
                        var style = node.Tag as IStyleAppearance;
                        if (style != null)
                        {
                            e.Info = new ToolTipControlInfo(toolTipTreeListInfo, $"{style.TocSource}\n{style.Name}");
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Works by source only, on an item row. The item gets SourceIndex 0, and every other item
        /// above int.MinValue drops by one, across all sources. With A=0, B=-1 and C=int.MinValue,
        /// moving C gives C=0, A=-1, B=-2, so the descending sort puts C first.
        /// </summary>
        private void TsmiMoveToTop_Click(object sender, EventArgs e)
        {
            if (radioGroupRepresentation.SelectedIndex != 0)
            {
                return;
            }

            var node = treeListStyles.Selection[0];
            if (node.Level != 1)
            {
                return;
            }

            var refStyle = node.Tag as IStyleAppearance;
            if (refStyle == null)
            {
                return;
            }

            treeListStyles.BeginSort();

            foreach (TreeListNode parentNode in treeListStyles.Nodes)
            {
                foreach (TreeListNode childNode in parentNode.Nodes)
                {
                    var setting = childNode.Tag as IStyleAppearance;
                    if (setting == null)
                    {
                        continue;
                    }

                    if (childNode == node)
                    {
                        // Column 2 is written alongside the item so the sort sees the new value.
                        setting.SourceIndex = 0;
                        childNode[2] = setting.SourceIndex;
                    }
                    else
                    {
                        if (setting.SourceIndex > int.MinValue)
                        {
                            setting.SourceIndex -= 1;
                            childNode[2] = setting.SourceIndex;
                        }
                    }
                }
            }

            // Source rows carry the SourceIndex of the first item added under them, and only a
            // rebuild refreshes it. With more than one source, the tree is rebuilt so the sources
            // reorder too.
            if (treeListStyles.Nodes.Count > 1)
            {
                this.UpdateTreeList();
            }

            treeListStyles.EndSort();
        }

        /// <summary>
        /// Gives the item int.MinValue, so the descending sort puts it last among its siblings;
        /// other items keep their indices.
        /// </summary>
        private void TsmiMoveToBottom_Click(object sender, EventArgs e)
        {
            if (radioGroupRepresentation.SelectedIndex != 0)
            {
                return;
            }

            var node = treeListStyles.Selection[0];
            if (node.Level != 1)
            {
                return;
            }

            var refStyle = node.Tag as IStyleAppearance;
            if (refStyle == null)
            {
                return;
            }

            treeListStyles.BeginSort();

            foreach (TreeListNode parentNode in treeListStyles.Nodes)
            {
                foreach (TreeListNode childNode in parentNode.Nodes)
                {
                    var setting = childNode.Tag as IStyleAppearance;
                    if (setting == null)
                    {
                        continue;
                    }

                    if (childNode == node)
                    {
                        setting.SourceIndex = int.MinValue;
                        childNode[2] = setting.SourceIndex;
                        break;
                    }
                }
            }

            if (treeListStyles.Nodes.Count > 1)
            {
                this.UpdateTreeList();
            }

            treeListStyles.EndSort();
        }

        /// <summary>
        /// By target only. A group row moves among its target's groups, and an item row among its
        /// group's items; a sample row acts for its item. The menu is enabled only when a previous
        /// sibling exists, so the new index stays in range. Drawing indices are then renumbered
        /// from the new row order and the host is told.
        /// </summary>
        private void TsmiMoveUp_Click(object sender, EventArgs e)
        {
            TreeListNode sourceNode = treeListStyles.Selection[0];
            int nodeIndex;
            if (sourceNode.Level == 1)
            {
                nodeIndex = treeListStyles.GetNodeIndex(sourceNode);
            }
            else // by item group
            {
                if (sourceNode.Level == 3)
                {
                    sourceNode = sourceNode.ParentNode;
                }

                nodeIndex = sourceNode.ParentNode.Nodes.IndexOf(sourceNode);
            }

            nodeIndex--;
            treeListStyles.SetNodeIndex(sourceNode, nodeIndex);

            this.UpdateDrawingIndices();
            this._OnSequenceChanged();
        }

        /// <summary>
        /// Mirror of TsmiMoveUp_Click, one position later; enabled only when a next sibling exists.
        /// </summary>
        private void TsmiMoveDown_Click(object sender, EventArgs e)
        {
            TreeListNode sourceNode = treeListStyles.Selection[0];
            int nodeIndex;
            if (sourceNode.Level == 1)
            {
                nodeIndex = treeListStyles.GetNodeIndex(sourceNode);
            }
            else // by item group
            {
                if (sourceNode.Level == 3)
                {
                    sourceNode = sourceNode.ParentNode;
                }

                nodeIndex = sourceNode.ParentNode.Nodes.IndexOf(sourceNode);
            }

            nodeIndex++;
            treeListStyles.SetNodeIndex(sourceNode, nodeIndex);

            this.UpdateDrawingIndices();
            this._OnSequenceChanged();
        }

        /// <summary>
        /// Raises OnSequenceChanged. If an item is focused, it also raises one DrawingIndex
        /// appearance change per item in sorted order; with a group row focused, only the sequence
        /// event goes out.
        /// </summary>
        private void _OnSequenceChanged()
        {
            if (this.OnSequenceChanged != null)
            {
                this.OnSequenceChanged(this, new EventArgs());
            }

            if (this.StyleAppeareanceCurrent != null)
            {
                foreach (var s in this.StyleAppeareanceList)
                {
                    this._OnAppearanceChanged(s, Trigger.DrawingIndex);
                }
            }
        }

        /// <summary>
        /// Opens the symbology dialog for the focused item and then reports the change. It then
        /// rebuilds content, which regenerates the sample images from the symbology.
        /// </summary>
        private void RepositoryItemButtonEditStyle1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var mapSuiteSymbolForm = new MapSuiteSymbolSettingForm
                                         {
                                             Text = Properties.Resources.TitleEditStyle,
                                             MapSuiteSymbology = this.StyleAppeareanceCurrent.MapSuiteSymbology
                                         };
            mapSuiteSymbolForm.ShowDialog();
            mapSuiteSymbolForm.Dispose();

            this._OnAppearanceChanged(this.StyleAppeareanceCurrent, Trigger.MapSuiteSymbology);
            this.UpdateContent();
        }

        /// <summary>
        /// Adding items is left to the host through OnAddItem.
        /// </summary>
        private void TsmiAddItem_Click(object sender, EventArgs e)
        {
            if (this.OnAddItem != null)
            {
                this.OnAddItem(this, new EventArgs());
            }
        }

        /// <summary>
        /// Appends an empty group under the root of the selected row, named uniquely among that
        /// root's groups. The group exists only as a row: a rebuild from the item list drops it
        /// unless an item has been moved into it.
        /// </summary>
        private void TsmiAddFolderNode_Click(object sender, EventArgs e)
        {
            var node = treeListStyles.Selection[0];
            while (node.ParentNode != null)
            {
                node = node.ParentNode;
            }

            var tocGroupNames = node.Nodes.Select(n => Convert.ToString(n[0])).ToList();
            var newTocGroupName = MakeUniqueName(tocGroupNames, Properties.Resources.DefaultGroupName, Properties.Resources.DefaultGroupNamePattern);
            treeListStyles.AppendNode(new object[] { newTocGroupName }, node);
        }     
        
        /// <summary>
        /// Handles drops. Data that is not a tree row goes to the host through OnDroppedObject. A
        /// root dropped on a root swaps the two targets. A group reorders within its target or
        /// moves with all its items to another target. An item reorders within its group or moves
        /// to another group or target.
        /// </summary>
        private void TreeListStyles_DragDrop(object sender, DragEventArgs e)
        {
            var treeList = sender as TreeList;
            if (treeList == null)
            {
                return;
            }

            var pt = treeList.PointToClient(new Point(e.X, e.Y));
            var dropNode = treeList.CalcHitInfo(pt).Node;
            var dragNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            // Foreign data is passed on together with the row under the pointer, which may be
            // null.
            if (dragNode == null)
            {
                this._OnDroppedObject(e, dropNode);
                return;
            }

            // A node dropped on empty space below the nodes is not moved.
            if (dropNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (dragNode.Level == 0 && dropNode.Level == 0)
            {
                string target1 = dragNode.GetDisplayText(0);
                string target2 = dropNode.GetDisplayText(0);

                // Swapping exchanges the two targets' TargetIndex values and rebuilds the tree.
                this.SwapTargets(target1, target2);
            }
            else
            {
                if (dragNode.Level == 1) // item groups
                {
                    // Every item needs a positive TargetIndex before one is copied to the moved
                    // items.
                    this.InitTargetIndices();

                    if (dragNode.ParentNode == dropNode.ParentNode)
                    {
                        // Same target: the group takes the drop row's position among its siblings.
                        treeList.SetNodeIndex(dragNode, treeList.GetNodeIndex(dropNode));
                    }
                    else
                    {
                        string targetOld = dragNode.RootNode.GetDisplayText(0);
                        string group = dragNode.GetDisplayText(0);
                        var styleApps = _styleAppeareanceList.Where(s => s.Target == targetOld && s.TocGroupName == group).ToList();

                        string targetNew = dropNode.RootNode.GetDisplayText(0);
                        // The destination target's first item gives its index to every moved item.
                        // A target without items takes the index of the group's first item.
                        int targetIndex = _styleAppeareanceList.Where(s => s.Target == targetNew).Concat(styleApps).Select(s => s.TargetIndex).FirstOrDefault();
                        foreach (IStyleAppearance styleApp in styleApps)
                        {
                            styleApp.Target = targetNew;
                            styleApp.TargetIndex = targetIndex;
                        }

                        this.UpdateTreeList();
                    }
                }
                else if (dragNode.Level == 2 && dragNode.ParentNode == dropNode.ParentNode) // items on same target or group
                {
                    // Same group: the item takes the drop row's position. UpdateDrawingIndices
                    // below renumbers all items from the resulting row order.
                    int index = treeList.GetNodeIndex(dropNode);

                    var style = (IStyleAppearance) dragNode.Tag;
                    style.DrawingIndex = index;

                    treeList.SetNodeIndex(dragNode, index);
                    this._OnSequenceChanged();
                }
                else if (dragNode.Level == 2 && dragNode.ParentNode != dropNode.ParentNode && dropNode.Level < 3) // item on another target
                {
                    // Another parent. Dropped on an item, the dragged item adopts that item's
                    // target and TargetIndex, then its group name, and its row moves under that
                    // item's group.
                    var dragStyle = (IStyleAppearance) dragNode.Tag;

                    var dropStyle = dropNode.Tag as IStyleAppearance;
                    if (dropStyle != null) // on item
                    {
                        if (dragStyle.Target != dropStyle.Target)
                        {
                            dragStyle.Target = dropStyle.Target;
                            dragStyle.TargetIndex = dropStyle.TargetIndex;

                            treeList.MoveNode(dragNode, dropNode.ParentNode);
                        }

                        if (dragStyle.TocGroupName != dropStyle.TocGroupName)
                        {
                            dragStyle.TocGroupName = dropStyle.TocGroupName;

                            // update table of content control
                            this._OnAppearanceChanged(dragStyle, Trigger.TocGroupName);
                            treeList.MoveNode(dragNode, dropNode.ParentNode);
                        }
                    }
                    else if (dropNode.Tag == null) // on group
                    {

                        // Dropping on a group node adopts the group's name as TocGroupName and its
                        // target.
                        dragStyle.TocGroupName = Convert.ToString(dropNode[0]);
                        dragStyle.Target = dropNode.RootNode.GetDisplayText(0);

                        // update table of content control
                        this._OnAppearanceChanged(dragStyle, Trigger.TocGroupName);
                        treeList.MoveNode(dragNode, dropNode);
                    }

                    // Moving rows can leave targets whose groups are all empty, and those roots
                    // are removed.
                    this.ClearEmptyTargetNodes();

                    propertyGridControl1.UpdateData();
                }
            }

            // Clearing the effect keeps the tree list from applying its own move of the dragged
            // row; all moves were made above.
            e.Effect = DragDropEffects.None;
            // The dragged row's current parent gets its check state recomputed before indices are
            // renumbered and the host is told.
            UpdateParentNodeCheckState(dragNode);
            this.UpdateDrawingIndices();
            this._OnSequenceChanged();
        }

        /// <summary>
        /// Removes root rows that have no children, and roots whose children all lack children,
        /// such as a target left with only empty groups. A root with at least one non-empty group
        /// keeps its empty groups too. Rows are collected first and removed after the walk over the
        /// root collection.
        /// </summary>
        private void ClearEmptyTargetNodes()
        {
            var nodesToDelete = new List<TreeListNode>();
            foreach (TreeListNode node in treeListStyles.Nodes)
            {
                if (node.HasChildren)
                {
                    bool childValid = true;
                    foreach (TreeListNode childNode in node.Nodes)
                    {
                        if (!childNode.HasChildren)
                        {
                            continue;
                        }

                        childValid = false;
                        break;
                    }

                    if (childValid)
                    {
                        nodesToDelete.Add(node);
                    }
                }
                else
                {
                    nodesToDelete.Add(node);
                }
            }

            foreach (TreeListNode node in nodesToDelete)
            {
                treeListStyles.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// By target, row drags keep the default drop indicator. Otherwise ImageIndex -1 shows
        /// none.
        /// </summary>
        private void TreeListStyles_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            if (radioGroupRepresentation.SelectedIndex == 1) // by target
            {
                var dragNode = e.DragArgs.Data.GetData(typeof(TreeListNode)) as TreeListNode;
                if (dragNode != null)
                {
                    return;
                }
            }

            e.ImageIndex = -1; // remove last node glyph
        }

        /// <summary>
        /// Row drags in target mode get Move or None from GetDragDropEffect. Row drags in source
        /// mode are refused. Any other data is accepted with every effect, and DragDrop hands it to
        /// the host.
        /// </summary>
        private void TreeListStyles_DragOver(object sender, DragEventArgs e)
        {
            if (radioGroupRepresentation.SelectedIndex == 1) // by target
            {
                var dragNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
                if (dragNode != null)
                {
                    e.Effect = GetDragDropEffect(sender as TreeList, dragNode);
                    return;
                }
            }

            // Node drags are moves in target mode only; outside it they are refused.
            e.Effect = e.Data.GetDataPresent(typeof(TreeListNode)) ? DragDropEffects.None : DragDropEffects.All;
        }

        /// <summary>
        /// Move only when both rows exist, differ and neither is a sample row at level 3. The drop
        /// row comes from the current pointer position.
        /// </summary>
        private static DragDropEffects GetDragDropEffect(TreeList treeList, TreeListNode dragNode)
        {
            Point pt = treeList.PointToClient(MousePosition);
            TreeListNode dropNode = treeList.CalcHitInfo(pt).Node;

            if (dragNode != null && dropNode != null && dragNode != dropNode && dragNode.Level < 3 && dropNode.Level < 3)
            {
                return DragDropEffects.Move;
            }

            return DragDropEffects.None;
        }

        /// <summary>
        /// Hands the drop to the host with the row under the pointer, or null, as sender. It then
        /// renumbers indices and rebuilds the tree, so the rows reflect the items as the handler
        /// left them.
        /// </summary>
        private void _OnDroppedObject(DragEventArgs e, object droppedTarget = null)
        {
            if (this.OnDroppedObject != null)
            {
                this.OnDroppedObject(droppedTarget, e);
            }

            this.InitTargetIndices();
            this.UpdateDrawingIndices();
            this.UpdateContent();
        }

        /// <summary>
        /// Recomputes only the parent's state from its direct children. All checked gives Checked,
        /// all unchecked gives Unchecked, and anything else gives Indeterminate: two checked and
        /// one unchecked give Indeterminate. Callers call it for a row and for its parent to cover
        /// two levels. A row without a parent is ignored.
        /// </summary>
        private static void UpdateParentNodeCheckState(TreeListNode node)
        {
            if (node == null || node.ParentNode == null)
            {
                return;
            }

            int checkedCount = node.ParentNode.Nodes.Count(
                n => n.CheckState == CheckState.Checked);

            int uncheckedCount = node.ParentNode.Nodes.Count(
                n => n.CheckState == CheckState.Unchecked);

            if (node.ParentNode.Nodes.Count() == checkedCount)
            {
                node.ParentNode.CheckState = CheckState.Checked;
            }
            else if (node.ParentNode.Nodes.Count() == uncheckedCount)
            {
                node.ParentNode.CheckState = CheckState.Unchecked;
            }
            else
            {
                node.ParentNode.CheckState = CheckState.Indeterminate;
            }
        }

        private void TreeListStyles_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Nodes hidden as in CustomDrawNodeButton draw no cell either.
            e.Handled = (e.Node.Level == 0 && radioGroupRepresentation.SelectedIndex == 1 && e.Node.TreeList.Nodes.Count == 1)
                || (e.Node.Level == 1 && string.IsNullOrEmpty(e.Node.GetValue(0)?.ToString()));
        }

        /// <summary>
        /// Besides the hidden rows, sample rows get no checkbox: level 2 by source, level 3 and
        /// deeper by target.
        /// </summary>
        private void TreeListStyles_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // don't show check box for root node for single item in target in target mode
            if (e.Node.Level == 0 && radioGroupRepresentation.SelectedIndex == 1 && e.Node.TreeList.Nodes.Count == 1)
            {
                e.Handled = true;
                return;
            }

            // don't show check box for single item node ( second level ) in target in target mode
            if (e.Node.Level == 1)
            {
                if (e.Node.GetValue(0) == null || e.Node.GetValue(0).ToString() == string.Empty)
                {
                    e.Handled = true;
                    return;
                }
            }

            if (e.Node.Level == 2 && radioGroupRepresentation.SelectedIndex == 0)
            {
                e.Handled = true;
                return;
            }

            if (e.Node.Level > 2 && radioGroupRepresentation.SelectedIndex == 1)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Source rows display only the file name of TocSource, so data/roads.shp shows as
        /// roads.shp. The stored value stays the full string.
        /// </summary>
        private void TreeListStyles_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
        {
            if (e.Node.Level == 0 && radioGroupRepresentation.SelectedIndex == 0) // source
            {
                e.Value = Path.GetFileName(Convert.ToString(e.Value));
            }
        }

        /// <summary>
        /// Chooses the grid's object and its visible rows for the new focus. A group-like row with
        /// a group object shows only group-level rows. A target row without one hides every row.
        /// Otherwise the focused item, or null, is shown with the appearance rows that fit its
        /// shape type.
        /// </summary>
        private void TreeListStyles_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Reset the state that the group case below changes.
            propertyGridControl1.Rows["Visible"].Visible = true;
            propertyGridControl1.Rows["Target"].Properties.ReadOnly = false;

            if (StyleAppearanceMetaCurrent != null)
            {
                // The grid edits the group object. TocSource shows by source, Target shows
                // read-only on a target row when multiple targets are allowed, and TocGroupName
                // shows on a group row. Visible stays, and the item-only rows are hidden.
                propertyGridControl1.SelectedObject = StyleAppearanceMetaCurrent;
                propertyGridControl1.Rows["TocSource"].Visible = (radioGroupRepresentation.SelectedIndex == 0); // by source
                propertyGridControl1.Rows["Target"].Properties.ReadOnly = true;
                propertyGridControl1.Rows["Target"].Visible = ((radioGroupRepresentation.SelectedIndex == 1) && e.Node.Level == 0) && AllowMultipleTargets; // by target, target
                propertyGridControl1.Rows["TocGroupName"].Visible = ((radioGroupRepresentation.SelectedIndex == 1) && e.Node.Level == 1); // by group, group
                propertyGridControl1.Rows["Appearance"].Visible = false;
                propertyGridControl1.Rows["Title"].Visible = false;
                propertyGridControl1.Rows["Name"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["MapSuiteSymbology"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["Size"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["Width"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["DashStyle"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["Color"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["LineColor"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["PointStyle"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["ShowMarker"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["MarkerColor"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["MarkerSize"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["MarkerStyle"].Visible = false;
                propertyGridControl1.Rows["Appearance"].ChildRows["MarkerFillStyle"].Visible = false;
                
                this._OnCurrentItemChanged();
                return;
            }

            // A target row whose first group is empty has no group object. All top-level rows are
            // hidden and no event is raised.
            if (radioGroupRepresentation.SelectedIndex == 1 && treeListStyles.Selection.Count > 0 && treeListStyles.Selection[0].Level == 0) // target
            {
                foreach (var item in propertyGridControl1.Rows)
                {
                    var editorRow = item as EditorRow;
                    if (editorRow != null)
                    {
                        editorRow.Visible = false;
                    }
                    var categoryRow = item as CategoryRow;
                    if (categoryRow != null)
                    {
                        categoryRow.Visible = false;
                    }
                }

                return;
            }

            {
                var style = this.StyleAppeareanceCurrent;
                propertyGridControl1.SelectedObject = style;
                if (style == null)
                {
                    // No item: hide the appearance rows. InitControls adds only editor rows to the
                    // category, so the cast holds.
                    foreach (EditorRow row in propertyGridControl1.Rows["Appearance"].ChildRows)
                    {
                        row.Visible = false;
                    }

                    this._OnCurrentItemChanged();
                    return;
                }

                
                propertyGridControl1.Rows["Name"].Visible = true;
                propertyGridControl1.Rows["Title"].Visible = true;
                propertyGridControl1.Rows["Appearance"].Visible = true;
                propertyGridControl1.Rows["TocGroupName"].Visible = true;
                propertyGridControl1.Rows["TocSource"].Visible = false;
                propertyGridControl1.Rows["Target"].Visible = this.AllowMultipleTargets;

                // Symbology items show only the read-only symbology row with its edit button.
                if (style.MapSuiteSymbology != null)
                {
                    propertyGridControl1.Rows["Appearance"].ChildRows["MapSuiteSymbology"].Visible = true;
                    propertyGridControl1.Rows["Appearance"].ChildRows["MapSuiteSymbology"].Properties.ReadOnly = true;
                    propertyGridControl1.Rows["Appearance"].ChildRows["Size"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["Width"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["DashStyle"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["Color"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["LineColor"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["PointStyle"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["ShowMarker"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["MarkerColor"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["MarkerSize"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["MarkerStyle"].Visible = false;
                    propertyGridControl1.Rows["Appearance"].ChildRows["MarkerFillStyle"].Visible = false;
                }
                else
                {
                    propertyGridControl1.Rows["Appearance"].ChildRows["MapSuiteSymbology"].Visible = false;

                    // Lines get width and line color, plus dash and marker rows when supported.
                    // Polygons get color, line color, width and optional dash. Points get color,
                    // size and point style. Rasters get none. Any other shape type leaves the row
                    // states from the previous focus.
                    switch (style.ShapeType)
                    {
                        case ShapeType.Line:
                            propertyGridControl1.Rows["Appearance"].ChildRows["Width"].Visible = true;
                            propertyGridControl1.Rows["Appearance"].ChildRows["LineColor"].Visible = true;
                            propertyGridControl1.Rows["Appearance"].ChildRows["DashStyle"].Visible =
                                style.DashStyleSupport;
                            propertyGridControl1.Rows["Appearance"].ChildRows["ShowMarker"].Visible = style.MarkerSupport;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerColor"].Visible =
                                style.MarkerSupport;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerSize"].Visible = style.MarkerSupport;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerStyle"].Visible =
                                style.MarkerSupport;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerFillStyle"].Visible =
                                style.MarkerSupport;

                            propertyGridControl1.Rows["Appearance"].ChildRows["Color"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["Size"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["PointStyle"].Visible = false;
                            break;
                        case ShapeType.Polygon:
                            propertyGridControl1.Rows["Appearance"].ChildRows["Color"].Visible = true;
                            propertyGridControl1.Rows["Appearance"].ChildRows["LineColor"].Visible = true;
                            propertyGridControl1.Rows["Appearance"].ChildRows["Width"].Visible = true;
                            propertyGridControl1.Rows["Appearance"].ChildRows["DashStyle"].Visible =
                                style.DashStyleSupport;

                            propertyGridControl1.Rows["Appearance"].ChildRows["Size"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["PointStyle"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["ShowMarker"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerColor"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerSize"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerStyle"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerFillStyle"].Visible = false;
                            break;
                        case ShapeType.Point:
                            propertyGridControl1.Rows["Appearance"].ChildRows["Color"].Visible = true;
                            propertyGridControl1.Rows["Appearance"].ChildRows["Size"].Visible = true;
                            propertyGridControl1.Rows["Appearance"].ChildRows["PointStyle"].Visible = true;

                            propertyGridControl1.Rows["Appearance"].ChildRows["LineColor"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["Width"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["DashStyle"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["ShowMarker"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerColor"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerSize"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerStyle"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerFillStyle"].Visible = false;

                            break;
                        case ShapeType.Raster:
                            propertyGridControl1.Rows["Appearance"].ChildRows["Color"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["Size"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["PointStyle"].Visible = false;

                            propertyGridControl1.Rows["Appearance"].ChildRows["LineColor"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["Width"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["DashStyle"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["ShowMarker"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerColor"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerSize"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerStyle"].Visible = false;
                            propertyGridControl1.Rows["Appearance"].ChildRows["MarkerFillStyle"].Visible = false;
                            break;
                    }
                }

                // The Target combo box lists the current targets each time an item gets focus.
                if (this.AllowMultipleTargets)
                {
                    var rieTarget =
                        propertyGridControl1.Rows["Target"].Properties.RowEdit as RepositoryItemComboBox;
                    if (rieTarget != null)
                    {
                        rieTarget.Items.Clear();
                        foreach (string target in this.Targets)
                        {
                            rieTarget.Items.Add(target);
                        }
                    }
                }

                this._OnCurrentItemChanged();
            }
        }

        /// <summary>
        /// The sender is the group object, which is null when an item row is focused.
        /// </summary>
        private void _OnCurrentItemChanged()
        {
            if (this.OnCurrentItemChanged != null)
            {
                this.OnCurrentItemChanged(this.StyleAppearanceMetaCurrent, new EventArgs());
            }

            this._OnCurrentItemGroupChanged();
        }

        /// <summary>
        /// Collects the focused item, or the items one or two levels below a focused non-item row.
        /// They are reported with the grouping of the current mode; nothing is raised when no item
        /// is found.
        /// </summary>
        private void _OnCurrentItemGroupChanged()
        {
            if (this.OnCurrentItemGroupChanged != null && treeListStyles.FocusedNode != null)
            {
                var grouping = Grouping.Unknown;

                switch (radioGroupRepresentation.SelectedIndex)
                {
                    case 0:
                        grouping = Grouping.Source;
                        break;
                    case 1:
                        grouping = Grouping.Group;
                        break;
                }

                var styleGroup = new List<IStyleAppearance>();
                TreeListNode currentNode = treeListStyles.FocusedNode;
                var style = currentNode.Tag as IStyleAppearance;
                if (style != null)
                {
                    styleGroup.Add(style);
                }
                else
                {
                    foreach (TreeListNode childNode in currentNode.Nodes)
                    {
                        style = childNode.Tag as IStyleAppearance;
                        if (style != null)
                        {
                            styleGroup.Add(style);
                        }
                        else
                        {
                            foreach (TreeListNode itemNode in childNode.Nodes)
                            {
                                style = itemNode.Tag as IStyleAppearance;
                                if (style != null)
                                {
                                    styleGroup.Add(style);
                                }
                            }
                        }
                    }
                }

                if (styleGroup.Any())
                {
                    this.OnCurrentItemGroupChanged(this.StyleAppearanceMetaCurrent, new TocEventArgs(grouping, styleGroup));
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from the item list in TargetIndex, DrawingIndex order. Each
        /// AddStyleNode call focuses its row, so focus is restored afterwards by name through
        /// SetCurrent. Empty groups and rows without items are not recreated.
        /// </summary>
        private void UpdateTreeList()
        {
            IStyleAppearance currentStyle = this.StyleAppeareanceCurrent;

            treeListStyles.Nodes.Clear();
            this.RecalculateLeftOffset();

            foreach (var s in _styleAppeareanceList.OrderBy(s => s.TargetIndex).ThenBy(s => s.DrawingIndex))
            {
                this.AddStyleNode(s);
            }

            treeListStyles.Columns[0].BestFit();
            treeListStyles.ExpandAll();

            this.SetCurrent(currentStyle);
        }

        /// <summary>
        /// Shifts the tree left to hide the indentation of hidden levels. By source, or with
        /// several targets, there is no shift. With one target the hidden root takes one level
        /// width, and if every item also has an empty group name the hidden group level takes a
        /// second. With a level width of 18 the tree sits at x = -36 and is 36 wider than its
        /// panel. An empty list counts as all names empty.
        /// </summary>
        private void RecalculateLeftOffset()
        {
            int offset;
            if (radioGroupRepresentation.SelectedIndex == 0 || 
                _styleAppeareanceList.GroupBy(s => s.Target).Count() > 1) // by source or more than one target
            {
                offset = 0;
            }
            else
            {
                offset = treeListStyles.TreeLevelWidth;
                if (_styleAppeareanceList.All(s => s.TocGroupName == string.Empty))
                {
                    offset = 2 * offset;
                }
            }

            treeListStyles.Location = new Point(-offset, treeListStyles.Location.Y);
            treeListStyles.Width = treeListStyles.Parent.ClientSize.Width + offset;
        }

        /// <summary>
        /// Adds one item at its place, creating parent rows as needed. By source there is one root
        /// per TocSource, whose column 2 takes this item's SourceIndex when created, with the item
        /// row below it showing Name. By target there is a root per Target and a group per
        /// TocGroupName within it, with the item row showing Title and its DrawingIndex in column
        /// 2.
        /// </summary>
        private void AddStyleNode(IStyleAppearance style)
        {
            TreeListNode node;

            // No selected mode is treated as by source; any index other than 0 or 1 throws.
            if (radioGroupRepresentation.SelectedIndex < 0)
            {
                radioGroupRepresentation.SelectedIndex = 0;
            }

            switch (radioGroupRepresentation.SelectedIndex)
            {
                case 0: // by source
                    TreeListNode nodeSource =
                        treeListStyles.FindNode(n => Equals(n[0], style.TocSource)) ??
                        treeListStyles.AppendNode(new object[] { style.TocSource, null, style.SourceIndex }, null);

                    nodeSource.StateImageIndex = imageCollection1.Images.InnerImages.FindIndex(i => i.Name == "article_16x16.png");

                    node = nodeSource;
                    break;

                case 1: // by target
                    TreeListNode nodeTarget =
                        treeListStyles.FindNode(n => n.Level == 0 && Equals(n[0], style.Target)) ??
                        treeListStyles.AppendNode(new object[] {style.Target, null, null}, null);

                    TreeListNode nodeGroup =
                        treeListStyles.FindNode(n => n.Level == 1 && Equals(n[0], style.TocGroupName) && n.ParentNode[0] != null && string.Equals(n.ParentNode[0].ToString(), style.Target)) ??
                        treeListStyles.AppendNode(new object[] {style.TocGroupName}, nodeTarget);

                    node = nodeGroup;
                    break;
                default:
                    throw new ArgumentException();
            }

            // A symbology with three samples, for example, gives the item row no picture and three
            // child rows, each tagged with the same item.
            var styles = new List<MapSuiteSymbologyDetail>();
            Image image = null;
            if (style.MapSuiteSymbology == null)
            {
                image = TocPresenter.CreateSampleImage(style, TocPresenter.DefaultImageSize.Width, TocPresenter.DefaultImageSize.Height);
            }
            else
            {
                styles = MapSuitePresenter.CreateStyleSamples(style.MapSuiteSymbology,
                    TocPresenter.DefaultImageSize.Width, TocPresenter.DefaultImageSize.Height);
                if (styles.Count == 1)
                {
                    image = styles[0].Image;
                }
            }

            switch (radioGroupRepresentation.SelectedIndex)
            {
                case 0: // by source
                    TreeListNode sNode = treeListStyles.AppendNode(new object[] {style.Name, image, style.SourceIndex},
                        node);
                    imageCollection1.AddImage(image);
                    sNode.StateImageIndex = imageCollection1.Images.Count - 1;

                    // The checkbox mirrors Visible, and the parent and grandparent states are
                    // recomputed.
                    sNode.Checked = style.Visible;
                    UpdateParentNodeCheckState(sNode);
                    UpdateParentNodeCheckState(sNode.ParentNode);
                    sNode.Tag = style;
                    if (style.MapSuiteSymbology != null && styles.Count > 1)
                    {
                        sNode.ImageIndex = -1;
                        sNode.StateImageIndex = -1;
                        foreach (MapSuiteSymbologyDetail s in styles)
                        {
                            var sMulti = treeListStyles.AppendNode(new object[] {s.Description, s.Image}, sNode);
                            sMulti.Tag = style;
                            imageCollection1.AddImage(s.Image);
                            sMulti.StateImageIndex = imageCollection1.Images.Count - 1;
                        }
                    }

                    // Each added row takes focus, so after a rebuild the last added item is
                    // focused until UpdateTreeList restores the previous one.
                    treeListStyles.FocusedNode = sNode;
                    break;

                case 1: // by target
                    var itemNode = treeListStyles.AppendNode(new object[] {style.Title, image, style.DrawingIndex},
                        node);
                    imageCollection1.AddImage(image);
                    itemNode.StateImageIndex = imageCollection1.Images.Count - 1;

                    itemNode.Checked = style.Visible;
                    UpdateParentNodeCheckState(itemNode);
                    UpdateParentNodeCheckState(itemNode.ParentNode);
                    itemNode.Tag = style;
                    if (style.MapSuiteSymbology != null && styles.Count > 1)
                    {
                        itemNode.ImageIndex = -1;
                        itemNode.StateImageIndex = -1;
                        foreach (MapSuiteSymbologyDetail s in styles)
                        {
                            var sMulti = treeListStyles.AppendNode(new object[] {s.Description, s.Image}, itemNode);
                            sMulti.Tag = style;
                            imageCollection1.AddImage(s.Image);
                            sMulti.StateImageIndex = imageCollection1.Images.Count - 1;
                        }
                    }

                    treeListStyles.FocusedNode = itemNode;
                    break;
            }
        }

        /// <summary>
        /// Lets the user pick a target for the focused item in a dialog. On OK the item adopts the
        /// TargetIndex of another item already in that target, so they sort together; a new target
        /// keeps the old index. RefreshCurrentTarget then moves the row and informs the host.
        /// </summary>
        private void TsmiTarget_Click(object sender, EventArgs e)
        {
            var form = new TargetForm
                           {
                               TargetItemTitle = this.TargetItemTitle,
                               ItemName = this.StyleAppeareanceCurrent.Name,
                               ItemTitle = this.StyleAppeareanceCurrent.Title,
                               Targets = this.Targets.ToList(),
                               CurrentTarget = this.StyleAppeareanceCurrent.Target
                           };

            if (form.ShowDialog() == DialogResult.OK)
            {
                this.StyleAppeareanceCurrent.Target = form.CurrentTarget;

                var possibleTargetIndexList =
                    _styleAppeareanceList.Where(s => s != this.StyleAppeareanceCurrent && s.Target == this.StyleAppeareanceCurrent.Target).ToList();
                if (possibleTargetIndexList.Any())
                {
                    this.StyleAppeareanceCurrent.TargetIndex = possibleTargetIndexList[0].TargetIndex;
                }

                this.RefreshCurrentTarget();
            }

            form.Dispose();
        }

        /// <summary>
        /// Sets the focused item's Target from the entry's Tag. Unlike the dialog path, TargetIndex
        /// is left as it is.
        /// </summary>
        private void OnMoveToTargetClick(object sender, EventArgs eventArgs)
        {
            var tsmi = sender as ToolStripItem;
            if (tsmi == null)
            {
                return;
            }

            var target = tsmi.Tag as string;
            if (target == null)
            {
                return;
            }

            this.StyleAppeareanceCurrent.Target = target;
            this.RefreshCurrentTarget();
        }

        /// <summary>
        /// Moves the row through UpdateNode. If an item is still focused, it reports the Target
        /// change, rebuilds the tree and raises the sequence change.
        /// </summary>
        private void RefreshCurrentTarget()
        {
            this.UpdateNode(Trigger.Target);

            if (this.StyleAppeareanceCurrent != null)
            {
                this._OnAppearanceChanged(this.StyleAppeareanceCurrent, Trigger.Target);
                this.UpdateContent();
                this._OnSequenceChanged();
            }
        }

        /// <summary>
        /// Any mouse button focuses the row under the pointer, so a right-click selects the row the
        /// context menu then acts on.
        /// </summary>
        private void TreeListStyles_MouseDown(object sender, MouseEventArgs e)
        {
            var tree = (TreeList) sender;
            TreeListHitInfo hitInfo = tree.CalcHitInfo(e.Location);

            if (hitInfo.Node != null)
            {
                tree.FocusedNode = hitInfo.Node;
            }
        }

        /// <summary>
        /// Gives items without a positive TargetIndex their target's position in first-appearance
        /// order of the unsorted list, starting at 1; items with a positive index keep it. [a(T1,
        /// 0), b(T2, 5), c(T1, 2)] gives a = 1, while c stays 2 and b stays 5.
        /// </summary>
        private void InitTargetIndices()
        {
            int targetCounter = 0;
            foreach (IGrouping<string, IStyleAppearance> grouping in this._styleAppeareanceList.GroupBy(t => t.Target))
            {
                targetCounter++;
                foreach (IStyleAppearance style in grouping.Where(g => g.TargetIndex <= 0))
                {
                    style.TargetIndex = targetCounter;
                }
            }
        }

        /// <summary>
        /// Swaps the selected target with the previous root, then renumbers. The entry is enabled
        /// only when a previous root exists.
        /// </summary>
        private void TsmiMoveTargetUp_Click(object sender, EventArgs e)
        {
            TreeListNode selectedNode = treeListStyles.Selection[0];
            string targetCurrent = selectedNode.GetDisplayText(0);
            string targetPrevious = selectedNode.PrevNode.GetDisplayText(0);

            this.SwapTargets(targetCurrent, targetPrevious);
            this.UpdateDrawingIndices();
            this._OnSequenceChanged();
        }

        /// <summary>
        /// Same as TsmiMoveTargetUp_Click, using the next root.
        /// </summary>
        private void TsmiMoveTargetDown_Click(object sender, EventArgs e)
        {
            TreeListNode selectedNode = treeListStyles.Selection[0];
            string targetCurrent = selectedNode.GetDisplayText(0);
            string targetNext = selectedNode.NextNode.GetDisplayText(0);

            this.SwapTargets(targetCurrent, targetNext);
            this.UpdateDrawingIndices();
            this._OnSequenceChanged();
        }

        /// <summary>
        /// Exchanges the TargetIndex of all items of two targets, reading each target's index from
        /// its first item. T1 at 1 and T2 at 2 become T1 at 2 and T2 at 1, so the rebuild lists T2
        /// first. If either target has no items nothing is swapped, but the tree is still rebuilt.
        /// </summary>
        private void SwapTargets(string target1, string target2)
        {
            this.InitTargetIndices();
            List<IStyleAppearance> styleAppsTarget1 = _styleAppeareanceList.Where(s => s.Target == target1).ToList();
            List<IStyleAppearance> styleAppsTarget2 = _styleAppeareanceList.Where(s => s.Target == target2).ToList();

            int indexTarget1 = -1;
            if (styleAppsTarget1.Any())
            {
                indexTarget1 = styleAppsTarget1.ElementAt(0).TargetIndex;
            }

            int indexTarget2 = -1;
            if (styleAppsTarget2.Any())
            {
                indexTarget2 = styleAppsTarget2.ElementAt(0).TargetIndex;
            }

            if (indexTarget1 > -1 && indexTarget2 > -1)
            {
                foreach (IStyleAppearance sa in styleAppsTarget1)
                {
                    sa.TargetIndex = indexTarget2;
                }

                foreach (IStyleAppearance sa in styleAppsTarget2)
                {
                    sa.TargetIndex = indexTarget1;
                }
            }

            this.UpdateContent();
        }
        #endregion All Control Events        
    }
}
