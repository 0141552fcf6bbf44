/*
 * Drives the grid of StyleSettingsControl on a shown form, using a line, a point and a polygon
 * item. The first test checks row selection, visible columns, a width edit and its single event,
 * the locked width cell of a point, and the detail rows of a value symbology. The second test
 * checks that the Target column follows AllowMultipleTargets and takes TargetItemTitle as its
 * caption. The constructor builds the form and loads the list before each test, and Dispose closes
 * the form afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANNOLOR.Chart.TOC.GUI;
using LANNOLOR.Chart.TOC.Interface;
using Xunit;

namespace LANNOLOR.Chart.TOC.Tests
{
    /// <summary>
    /// The style grid job of StyleSettingsControl, driven through its grid in a shown form.
    /// </summary>
    public sealed class StyleSettingsControlTests : IDisposable
    {
        private readonly Form _form = new Form { ClientSize = new Size(900, 300) };

        private readonly StyleSettingsControl _control = new StyleSettingsControl { Dock = DockStyle.Fill };

        /// <summary>
        /// Each entry is "trigger title width", read from the sender after the change, so a width
        /// edit logs the new width.
        /// </summary>
        private readonly List<string> _events = new List<string>();

        /// <summary>
        /// Only the polygon carries a symbology. The Visible values true, false, true are the row
        /// selection that the first test expects.
        /// </summary>
        private readonly StyleAppearance _road = new StyleAppearance { Title = "Road", ShapeType = ShapeType.Line, Visible = true, Width = 2, MarkerSupport = true, Target = "Map 1" };

        private readonly StyleAppearance _well = new StyleAppearance { Title = "Well", ShapeType = ShapeType.Point, Visible = false, Target = "Map 2" };

        private readonly StyleAppearance _zones = new StyleAppearance { Title = "Zones", ShapeType = ShapeType.Polygon, Visible = true, MapSuiteSymbology = TestSymbology.ByValue("low", "high") };

        public StyleSettingsControlTests()
        {
            _form.Controls.Add(_control);
            _control.StyleAppeareanceList = new List<IStyleAppearance> { _road, _well, _zones };
            // The handler is attached before the form is shown. Because _events stays empty until
            // the width edit, loading the list is expected to raise no appearance events.
            _control.OnAppearanceChanged += (s, e) => _events.Add(e.Trigger + " " + ((IStyleAppearance)s).Title + " " + ((IStyleAppearance)s).Width);
            _form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// The control is expected to hold exactly one GridControl among its direct children, and
        /// Single throws otherwise.
        /// </summary>
        private GridView View
        {
            get { return (GridView)_control.Controls.OfType<GridControl>().Single().MainView; }
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        [Fact]
        public void StyleGrid_ShowsItems_EditsCells_AndListsSymbologyDetails()
        {
            GridView view = this.View;
            Assert.Equal(3, view.RowCount);
            // Row selection is expected to mirror Visible, so the hidden Well is the only
            // unselected row.
            Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(view.IsRowSelected));
            Assert.IsAssignableFrom<Image>(view.GetRowCellValue(0, "Symbol"));
            var shown = new[] { "Title", "Symbol", "MapSuiteSymbology", "Width", "MarkerStyle", "Size", "PointStyle", "Color", "Target" }
                .Where(f => view.Columns[f].Visible);
            // Target is missing from the expected columns because AllowMultipleTargets is still
            // off.
            Assert.Equal(new[] { "Title", "Symbol", "MapSuiteSymbology", "Width", "MarkerStyle", "Size", "PointStyle", "Color" }, shown);

            view.FocusedRowHandle = 0;
            view.FocusedColumn = view.Columns["Width"];
            view.ShowEditor();
            view.ActiveEditor.Text = "5";
            view.CloseEditor();
            Application.DoEvents();
            Assert.Equal(5, _road.Width);
            // One edit gives exactly one event, and it carries the new width 5.
            Assert.Equal(new[] { "Width Road 5" }, _events);

            // A point has no width: its cell opens no editor; a line row has no detail rows.
            view.FocusedRowHandle = 1;
            view.FocusedColumn = view.Columns["Width"];
            view.ShowEditor();
            // A point has no width, so the editor is expected to stay closed and ActiveEditor to
            // be null.
            Assert.Null(view.ActiveEditor);
            // Row 0 is the Road line, which has no symbology and so has no detail rows.
            Assert.True(view.IsMasterRowEmpty(0));

            view.SetMasterRowExpanded(2, true);
            Application.DoEvents();
            // Level 0 of the Zones row lists its symbols. ByValue gives each symbol the
            // description of its value plus " desc".
            var detail = (GridView)view.GetDetailView(2, 0);
            Assert.Equal(new[] { "low desc", "high desc" }, Enumerable.Range(0, detail.RowCount).Select(i => detail.GetRowCellValue(i, "Description")));
            Assert.Equal("high", detail.GetRowCellValue(1, "Value"));
            Assert.IsAssignableFrom<Image>(detail.GetRowCellValue(0, "Image"));
            Assert.Equal("Symbol", detail.Columns["Image"].Caption);
        }

        [Fact]
        public void TargetColumn_FollowsAllowMultipleTargetsAndTitle()
        {
            // Both properties are set after the form is shown, so the column is expected to follow
            // them at any time, not only at load.
            _control.AllowMultipleTargets = true;
            _control.TargetItemTitle = "Track";

            Assert.True(this.View.Columns["Target"].Visible);
            Assert.Equal("Track", this.View.Columns["Target"].Caption);
        }
    }
}
