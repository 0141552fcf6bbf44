/*
 * Opens the table of content's property panel from the tree's context menu on a shown form. It
 * then ticks the marker checkbox in the panel's grid and checks three results: the edit reaches
 * the item, exactly one ShowMarker event is raised, and the node's sample is redrawn in the marker
 * colour.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraVerticalGrid;
using LANNOLOR.Chart.TOC.GUI;
using LANNOLOR.Chart.TOC.Interface;
using Xunit;

namespace LANNOLOR.Chart.TOC.Tests
{
    /// <summary>
    /// The property panel of the table of content, edited as a user would.
    /// </summary>
    public class PropertyPanelTests
    {
        [Fact]
        public void PanelEdit_UpdatesItemNodeSampleAndRaisesTrigger()
        {
            // The line is red and the marker blue, so a blue pixel in the sample can only come
            // from the marker being shown.
            var item = new StyleAppearance
            {
                Name = "roads", Title = "Roads", TocSource = "/data/roads.shp", ShapeType = ShapeType.Line, LineColor = Color.Red, Width = 3,
                MarkerSupport = true, MarkerStyle = PointStyle.Square, MarkerSize = 9, MarkerColor = Color.Blue, MarkerFillStyle = PointFillStyle.ColorBlackBorder
            };
            using (var form = new Form())
            {
                var toc = new TableOfContent { Dock = DockStyle.Fill };
                form.Controls.Add(toc);
                form.Show();
                toc.StyleAppeareanceList = new List<IStyleAppearance> { item };
                Application.DoEvents();
                var triggers = new List<Trigger>();
                // The handler is attached after the list is loaded, so Assert.Single sees only the
                // event raised by the edit.
                toc.OnAppearanceChanged += (s, e) => triggers.Add(e.Trigger);

                var tree = TableOfContentTests.Find<TreeList>(toc);
                // The panel edits the current item, so the item is made current before the menu
                // entry is clicked.
                toc.SetCurrent(item);
                ((ToolStripMenuItem)tree.ContextMenuStrip.Items.Find("tsmiShowEditPanel", true)[0]).PerformClick();
                Application.DoEvents();
                var grid = TableOfContentTests.Find<PropertyGridControl>(toc);
                Assert.True(grid.Visible);
                Assert.Same(item, grid.SelectedObject);

                grid.FocusedRow = grid.Rows["Appearance"].ChildRows["ShowMarker"];
                grid.ShowEditor();
                ((CheckBox)grid.ActiveEditor).Checked = true;
                Application.DoEvents();

                Assert.True(item.ShowMarker);
                Assert.Equal(Trigger.ShowMarker, Assert.Single(triggers));
                // Column 1 of the focused node holds the sample bitmap, and the test expects the
                // marker colour at point (12, 10).
                var sample = (Bitmap)tree.FocusedNode[1];
                Assert.Equal(Color.Blue.ToArgb(), sample.GetPixel(12, 10).ToArgb());
            }
        }
    }
}
