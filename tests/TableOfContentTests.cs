/*
 * Builds a TableOfContent on a shown form with three items and logs each event it raises as a
 * string. Road and Bridge share the roads source and the group Streets, and River sits alone in
 * Water. Mode 0 of the radio group lists items under source-file nodes, and mode 1 lists them in
 * drawing order under target and group nodes. Clicks, drops and editor leaves go by reflection to
 * protected Control handlers, at points found by scanning the tree with CalcHitInfo. Dialogs
 * opened from the menu are answered by a timer that fires inside the modal loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using LANNOLOR.Chart.TOC.GUI;
using LANNOLOR.Chart.TOC.Interface;
using Xunit;

namespace LANNOLOR.Chart.TOC.Tests
{
    /// <summary>
    /// The legend jobs of TableOfContent, driven through its tree, radio group and context menu in a shown form.
    /// </summary>
    public sealed class TableOfContentTests : IDisposable
    {
        /// <summary>
        /// Road and Bridge share this path, so they form one source node with two children.
        /// </summary>
        private const string Roads = "/data/roads.shp";

        private readonly Form _form = new Form { ClientSize = new Size(420, 600) };

        private readonly TableOfContent _toc = new TableOfContent { Dock = DockStyle.Fill };

        private readonly List<string> _events = new List<string>();

        /// <summary>
        /// The drawing indices 1, 2 and 3 are the drawing-order sequence that the move and drop
        /// tests swap.
        /// </summary>
        private readonly StyleAppearance _road = Item("Road", Roads, "Streets", 1);

        private readonly StyleAppearance _bridge = Item("Bridge", Roads, "Streets", 2);

        private readonly StyleAppearance _river = Item("River", "/data/rivers.shp", "Water", 3);

        public TableOfContentTests()
        {
            _form.Controls.Add(_toc);
            _form.Show();
            _toc.StyleAppeareanceList = new List<IStyleAppearance> { _road, _bridge, _river };
            // The handlers are attached after the list is loaded, so events raised by the initial
            // load are not logged.
            _toc.OnAppearanceChanged += (s, e) => this.Log("Appearance " + e.Trigger + " " + e.Grouping, s);
            _toc.OnAddItem += (s, e) => _events.Add("AddItem");
            _toc.OnCurrentItemChanged += (s, e) => _events.Add("CurrentItem");
            _toc.OnStyleRemoved += (s, e) => this.Log("Removed", s);
            _toc.OnSequenceChanged += (s, e) => _events.Add("Sequence");
            // The sender of a drop is the node dropped onto, and Log names the item in its Tag.
            _toc.OnDroppedObject += (s, e) => this.Log("Dropped", (s as TreeListNode)?.Tag);
            Application.DoEvents();
        }

        private TreeList Tree
        {
            get { return Find<TreeList>(_toc); }
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        [Fact]
        public void Legend_BySource_ShowsFileNamesAndFavouritesFirst()
        {
            // With no favourites, source nodes are expected in name order, rivers before roads.
            Assert.Equal(new[] { "rivers.shp", "roads.shp" }, this.Tree.Nodes.Select(n => n.GetDisplayText(0)));
            // SourceIndex 0 makes Road a favourite, and UpdateContent rebuilds the tree with its
            // source first.
            _road.SourceIndex = 0;
            _toc.UpdateContent();

            Assert.Equal(new[] { "roads.shp", "rivers.shp" }, this.Tree.Nodes.Select(n => n.GetDisplayText(0)));
            TreeListNode source = this.Source(Roads);
            // Column 0 holds the full path, while the node's display text shows only the file
            // name.
            Assert.Equal(Roads, source[0]);
            Assert.Equal(new[] { "Road", "Bridge" }, source.Nodes.Select(n => n.GetDisplayText(0)));
            Assert.All(source.Nodes, n => Assert.True(n.Checked && n.StateImageIndex >= 0));
        }

        [Fact]
        public void DrawingOrder_HidesSingleTargetLevel_AndSwitchesBack()
        {
            // Index 1 switches the tree to drawing order.
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            Application.DoEvents();

            TreeListNode target = Assert.Single(this.Tree.Nodes);
            Assert.Equal(new[] { "Streets", "Water" }, target.Nodes.Select(n => n.GetDisplayText(0)));
            Assert.Equal(new[] { "Road", "Bridge" }, target.Nodes[0].Nodes.Select(n => n.GetDisplayText(0)));
            // The one target stays a root node, but its row is expected to be hidden: the point
            // two pixels from the top already hits the Streets group.
            Assert.Equal(target.Nodes[0], this.Tree.CalcHitInfo(new Point(100, 2)).Node);
            Assert.Same(_road, this.Tree.FocusedNode.Tag);

            Find<RadioGroup>(_toc).SelectedIndex = 0;
            Assert.Equal(new[] { "rivers.shp", "roads.shp" }, this.Tree.Nodes.Select(n => n.GetDisplayText(0)));
        }

        [Fact]
        public void CheckBoxes_SetVisibleAndParentStates()
        {
            TreeListNode source = this.Source(Roads);
            // Unticking Road while Bridge is still visible is expected to leave the source
            // indeterminate.
            this.Click(source.Nodes.First(n => n.Tag == _road), HitInfoType.Check);

            Assert.False(_road.Visible);
            Assert.Equal(CheckState.Indeterminate, source.CheckState);
            // An item click logs the grouping as Unknown. A source click logs Source and names
            // every item it changed.
            Assert.Equal("Appearance Visible Unknown Road", _events.Last());

            this.Click(source, HitInfoType.Check);
            Assert.True(_road.Visible && _bridge.Visible);
            Assert.Equal("Appearance Visible Source Bridge,Road", _events.Last());
            Assert.Equal(CheckState.Checked, source.CheckState);
        }

        [Fact]
        public void AddItem_RaisesOnAddItem_AndAppendsAtTheEnd()
        {
            // The menu entry only raises OnAddItem, and the item itself is added through
            // AddStyleAppearance, as a handler of that event would do.
            this.Menu("tsmiAddItem");
            var added = Item("Lake", "/data/rivers.shp", "Water", 0);
            _toc.AddStyleAppearance(added);

            Assert.Contains("AddItem", _events);
            // Existing indices run from 1 to 3, so the new item is expected to get 4 even though
            // it was built with 0.
            Assert.Equal(4, added.DrawingIndex);
            Assert.Same(added, _toc.StyleAppeareanceCurrent);
            Assert.Equal(2, this.Source("/data/rivers.shp").Nodes.Count);
        }

        [Fact]
        public void AddFolderNode_NamesNewGroupsUniquely()
        {
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            this.Menu("tsmiAddFolderNode");
            this.Menu("tsmiAddFolderNode");

            // The second new folder gets " 1" appended, so both names stay distinct within the
            // target.
            Assert.Equal(new[] { "Streets", "Water", "Group", "Group 1" }, this.Tree.Nodes[0].Nodes.Select(n => n.GetDisplayText(0)));
        }

        [Fact]
        public void Favourites_MoveToTopAndBack_ReorderBySourceIndex()
        {
            _bridge.SourceIndex = 0;
            _toc.SetCurrent(_road);
            this.Menu("tsmiMoveToTop");

            // A higher SourceIndex is listed first: Road at 0 sorts above Bridge, which is pushed
            // to -1, and int.MinValue below puts Road last.
            Assert.Equal(0, _road.SourceIndex);
            Assert.Equal(-1, _bridge.SourceIndex);
            Assert.Equal(new[] { "Road", "Bridge" }, this.Source(Roads).Nodes.Select(n => n.GetDisplayText(0)));

            _toc.SetCurrent(_road);
            this.Menu("tsmiMoveToBottom");
            Assert.Equal(int.MinValue, _road.SourceIndex);
            Assert.Equal(new[] { "Bridge", "Road" }, this.Source(Roads).Nodes.Select(n => n.GetDisplayText(0)));
        }

        [Fact]
        public void MoveDown_SwapsDrawingIndices_AndRaisesSequenceChanged()
        {
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            _toc.SetCurrent(_road);
            _events.Clear();
            this.Menu("tsmiMoveDown");

            Assert.Equal(2, _road.DrawingIndex);
            Assert.Equal(1, _bridge.DrawingIndex);
            // Moving down swaps Road and Bridge and raises one sequence event. After that comes
            // one appearance event per item, in the new drawing order.
            Assert.Equal(new[] { "Sequence", "Appearance DrawingIndex Unknown Bridge", "Appearance DrawingIndex Unknown Road", "Appearance DrawingIndex Unknown River" }, _events);
        }

        [Fact]
        public void Remove_Item_Source_AndGroup()
        {
            _toc.SetCurrent(_bridge);
            this.Menu("tsmiRemoveItem");
            Assert.Equal(new[] { "Road", "River" }, _toc.StyleAppeareanceList.Select(s => s.Name));

            // Focusing a source node removes every item under it.
            this.Tree.FocusedNode = this.Source(Roads);
            this.Menu("tsmiRemoveItem");
            Assert.Equal(new[] { "River" }, _toc.StyleAppeareanceList.Select(s => s.Name));

            Find<RadioGroup>(_toc).SelectedIndex = 1;
            // In drawing order, focusing a group node removes every item in that group.
            this.Tree.FocusedNode = this.Tree.FindNode(n => Equals(n[0], "Water"));
            this.Menu("tsmiRemoveItem");
            Assert.Empty(_toc.StyleAppeareanceList);
            Assert.Equal(new[] { "Removed Bridge", "Removed Road", "Removed River" }, _events.Where(e => e.StartsWith("Removed")));
        }

        [Fact]
        public void RemoveGroup_KeepsTheSameNamedGroupOfAnotherTarget()
        {
            // River gets another target but the same group name, Streets. Removing the first
            // target's Streets group is expected to leave River in place.
            _river.Target = "Map 2";
            _river.TocGroupName = "Streets";
            _toc.UpdateContent();
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            this.Tree.FocusedNode = this.Tree.Nodes[0].Nodes[0];
            this.Menu("tsmiRemoveItem");

            Assert.Equal(new[] { "River" }, _toc.StyleAppeareanceList.Select(s => s.Name));
        }

        [Fact]
        public void ContextMenu_AllowsRemovingASymbologyItemInDrawingOrder()
        {
            _river.MapSuiteSymbology = TestSymbology.ByValue("low", "high");
            _toc.UpdateContent();
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            _toc.SetCurrent(_river);
            Cursor.Position = this.Tree.PointToScreen(this.At(this.Tree.FocusedNode, HitInfoType.Cell));
            // OnOpening is invoked with the cursor over the focused node, which runs the menu's
            // enabling logic without showing the menu.
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.Tree.ContextMenuStrip, new object[] { new CancelEventArgs() });

            Assert.True(this.Tree.ContextMenuStrip.Items.Find("tsmiRemoveItem", true)[0].Enabled);
        }

        [Fact]
        public void DragAndDrop_ReordersWithinGroup_AndPassesForeignData()
        {
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            TreeListNode group = this.Tree.Nodes[0].Nodes[0];
            // Dropping Bridge onto Road within one group swaps their drawing indices.
            this.Drop(group.Nodes[1], group.Nodes[0]);

            Assert.Equal(1, _bridge.DrawingIndex);
            Assert.Equal(2, _road.DrawingIndex);
            Assert.Contains("Sequence", _events);

            // A drop on empty space below the last row is expected to leave the order unchanged.
            this.Drop(group.Nodes[0], new Point(100, this.Tree.Height - 5));
            Assert.Equal(1, _bridge.DrawingIndex);

            // Data that is not a node is handed on through OnDroppedObject, with the target node
            // as sender.
            this.Drop("a file", this.Tree.FindNode(n => n.Tag == _river));
            Assert.Contains("Dropped River", _events);
        }

        [Fact]
        public void DropItemOnGroupOfAnotherTarget_MovesItToThatTarget()
        {
            _river.Target = "Map 2";
            _toc.UpdateContent();
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            // Dropping Road onto Water, which is now in Map 2, moves it to that target and group
            // and gives it that target's TargetIndex. UpdateContent then rebuilds the tree before
            // the checks.
            this.Drop(this.Tree.FindNode(n => n.Tag == _road), this.Tree.FindNode(n => Equals(n[0], "Water")));
            _toc.UpdateContent();

            Assert.Equal("Map 2", _road.Target);
            Assert.Equal("Water", _road.TocGroupName);
            Assert.Equal(_river.TargetIndex, _road.TargetIndex);
            Assert.Equal(new[] { "River", "Road" }, this.Tree.FindNode(n => Equals(n[0], "Water")).Nodes.Select(n => n.GetDisplayText(0)));
        }

        [Fact]
        public void GroupNameEdit_MovesItemIntoAGroupOfItsOwnTarget()
        {
            _river.Target = "Map 2";
            _toc.UpdateContent();
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            _toc.SetCurrent(_road);
            // The group name is resolved within the item's own target, so Road stays under the
            // same root as Bridge and not under Map 2.
            this.Edit("TocGroupName", "Water");

            TreeListNode road = this.Tree.FindNode(n => n.Tag == _road);
            Assert.Equal("Water", road.ParentNode[0]);
            Assert.Same(this.Tree.FindNode(n => n.Tag == _bridge).RootNode, road.RootNode);
        }

        [Fact]
        public void DropGroupOnATargetLeftEmpty_MovesItsItemsThere()
        {
            _toc.AllowMultipleTargets = true;
            _river.Target = "Map 2";
            _toc.UpdateContent();
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            _toc.SetCurrent(_river);
            // Retargeting River leaves Map 2 with no items, yet its target node is expected to
            // remain as a drop target.
            this.Edit("Target", "Target");
            TreeListNode emptyTarget = this.Tree.Nodes.Single(n => Equals(n[0], "Map 2"));
            Assert.False(emptyTarget.HasChildren);

            // Dropping a group node onto a target moves every item of that group.
            this.Drop(this.Tree.FindNode(n => Equals(n[0], "Streets")), emptyTarget);
            Assert.Equal("Map 2", _road.Target);
            Assert.Equal("Map 2", _bridge.Target);
        }

        [Fact]
        public void Targets_DialogMovesItem_CancelKeepsIt_AndMoveTargetSwaps()
        {
            _toc.AllowMultipleTargets = true;
            Find<RadioGroup>(_toc).SelectedIndex = 1;
            _toc.SetCurrent(_river);
            this.Menu("tsmiTarget", form => form.CurrentTarget = "Map 2", "OK");

            Assert.Equal("Map 2", _river.Target);
            Assert.Equal(new[] { "Target", "Map 2" }, this.Tree.Nodes.Select(n => n.GetDisplayText(0)));
            Assert.Contains("Appearance Target Unknown River", _events);

            _toc.SetCurrent(_river);
            // Cancel keeps the target unchanged even though a different choice was set in the
            // dialog.
            this.Menu("tsmiTarget", form => form.CurrentTarget = "Target", "Cancel");
            Assert.Equal("Map 2", _river.Target);

            this.Tree.FocusedNode = this.Tree.Nodes[1];
            // Moving the second target up swaps the TargetIndex of both targets' items as well as
            // their node order.
            this.Menu("tsmiMoveTargetUp");
            Assert.Equal(1, _river.TargetIndex);
            Assert.Equal(2, _road.TargetIndex);
            Assert.Equal(new[] { "Map 2", "Target" }, this.Tree.Nodes.Select(n => n.GetDisplayText(0)));

            _toc.SetCurrent(_road);
            this.Menu("tsmiTarget", form => form.CurrentTarget = "Map 2", "OK");
            Assert.Equal(_river.TargetIndex, _road.TargetIndex);
        }

        [Fact]
        public void ToolTips_ShowSourcePathAndItemName()
        {
            TreeListNode source = this.Source(Roads);
            Assert.Equal(Roads, this.Hint(source));
            // An item's hint is expected as the source path and the item name on two lines.
            Assert.Equal(Roads + "\nRoad", this.Hint(source.Nodes.First(n => n.Tag == _road)));
        }

        [Fact]
        public void SetCurrent_FocusesTheItem()
        {
            _events.Clear();
            _toc.SetCurrent(_road);

            Assert.Same(_road, this.Tree.FocusedNode.Tag);
            Assert.Same(_road, _toc.StyleAppeareanceCurrent);
            Assert.Contains("CurrentItem", _events);
        }

        /// <summary>
        /// Name and Title are equal, so the display text and the logged names match.
        /// </summary>
        private static StyleAppearance Item(string name, string source, string group, int drawingIndex)
        {
            return new StyleAppearance { Name = name, Title = name, TocSource = source, TocGroupName = group, DrawingIndex = drawingIndex, Visible = true };
        }

        internal static T Find<T>(Control parent) where T : Control
        {
            // A direct child of type T wins over any deeper match. Otherwise each child's subtree
            // is searched in order, and the first hit is returned.
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        private TreeListNode Source(string path)
        {
            return this.Tree.Nodes.Single(n => Equals(n[0], path));
        }

        private void Log(string name, object sender)
        {
            // The sender is either a collection of items or one item, and anything else logs an
            // empty name.
            var items = sender as IEnumerable<IStyleAppearance> ?? new[] { sender as IStyleAppearance };
            _events.Add(name + " " + string.Join(",", items.Select(s => s?.Name)));
        }

        private void Menu(string name)
        {
            var items = this.Tree.ContextMenuStrip.Items.OfType<ToolStripMenuItem>();
            // Searches the top-level items and one level of submenus, and Single throws if the
            // name is missing or repeated.
            items.Concat(items.SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>())).Single(i => i.Name == name).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Clicks the menu item, and in the dialog it opens sets the choice and presses the button.</summary>
        private void Menu(string name, Action<TargetForm> choose, string button)
        {
            // The timer starts before the click, because the click opens a modal dialog and
            // returns only after it closes, while ticks still run inside the dialog's loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Disposing the timer on its first tick answers the dialog only once.
                timer.Dispose();
                var form = Application.OpenForms.OfType<TargetForm>().Single();
                choose(form);
                form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            };
            timer.Start();
            this.Menu(name);
        }

        /// <summary>A point of the node's row where the tree reports the given part.</summary>
        private Point At(TreeListNode node, HitInfoType part)
        {
            Application.DoEvents();
            for (int y = 0; y < this.Tree.Height; y += 2)
            {
                // The inner loop runs only while the row at x = 1 belongs to the node, so rows of
                // other nodes are skipped in 2-pixel steps.
                for (int x = 0; this.Tree.CalcHitInfo(new Point(1, y)).Node == node && x < this.Tree.Width; x += 2)
                {
                    if (this.Tree.CalcHitInfo(new Point(x, y)).HitInfoType == part)
                    {
                        return new Point(x, y);
                    }
                }
            }

            // Reached when the node is scrolled out of view or has no such part.
            throw new InvalidOperationException(part + " of " + node.GetDisplayText(0) + " is not shown");
        }

        private void Click(TreeListNode node, HitInfoType part)
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, this.At(node, part).X, this.At(node, part).Y, 0);
            Invoke(this.Tree, "OnMouseDown", args);
            Invoke(this.Tree, "OnMouseUp", args);
            Application.DoEvents();
        }

        private void Drop(object data, TreeListNode onto)
        {
            this.Drop(data, this.At(onto, HitInfoType.Cell));
        }

        private void Drop(object data, Point at)
        {
            Point screen = this.Tree.PointToScreen(at);
            var dataObject = new DataObject();
            // The data is stored under its runtime type, so a node arrives as TreeListNode and
            // text as String.
            dataObject.SetData(data.GetType(), data);
            // DragEventArgs carries screen coordinates, hence the conversion above.
            Invoke(this.Tree, "OnDragDrop", new DragEventArgs(dataObject, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.Move));
        }

        /// <summary>Types the text into the property panel's row and leaves the editor.</summary>
        private void Edit(string row, string text)
        {
            var grid = Find<PropertyGridControl>(_toc);
            grid.FocusedRow = grid.Rows[row];
            grid.ShowEditor();
            grid.ActiveEditor.Text = text;
            // Raising Leave on the editor is expected to commit the typed text to the row.
            Invoke(grid.ActiveEditor, "OnLeave", EventArgs.Empty);
            Application.DoEvents();
        }

        private string Hint(TreeListNode node)
        {
            return this.Tree.ToolTipController.ShowHintFor(this.Tree, this.At(node, HitInfoType.Cell))?.Text;
        }

        private static void Invoke(Control control, string method, EventArgs args)
        {
            // The handler is looked up on Control, but Invoke dispatches virtually, so a control's
            // own override still runs.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }
    }
}
