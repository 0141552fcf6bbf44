/*
 * Runs a demonstration window in which a legend and a style grid are given one shared list of
 * style appearances, built by CreateStyles, and every event wired here is written to the console
 * by Log. When the legend reports an appearance change or adds an item, its current list is handed
 * back to the grid. When the grid reports a change, a legend rebuild is queued through
 * BeginInvoke. ExampleSymbology supplies the symbology that two of the sample items carry: either
 * one point style or a list of symbols matched by value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Chart.TOC.GUI;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Chart.TOC.Example
{
    /// <summary>
    /// The host's symbology: one point style for a single symbol, or a list of specified symbols.
    /// </summary>
    public class ExampleSymbology : IMapSuiteSymbology, IMapSuitePoint
    {
        public SymbologyOption SymbologyType { get; set; }

        /// <summary>
        /// Browsable(false) keeps the dictionary out of property browsers. The dictionary is seeded
        /// with only the SingleSymbol key, which SingleSymbolStyle exposes instead.
        /// </summary>
        [Browsable(false)]
        public IDictionary<SymbologyOption, PointSymbolStyle> PointStyles { get; } =
            new Dictionary<SymbologyOption, PointSymbolStyle> { { SymbologyOption.SingleSymbol, new PointSymbolStyle() } };

        public PointSymbolStyle SingleSymbolStyle
        {
            // Reads the one entry seeded by the initializer. If that key were removed from
            // PointStyles, this indexer would throw KeyNotFoundException.
            get { return this.PointStyles[SymbologyOption.SingleSymbol]; }
        }

        public List<SpecifiedSymbol> Symbols { get; } = new List<SpecifiedSymbol>();

        [Browsable(false)]
        public IEnumerable<ISpecifiedSymbol> SpecifiedSymbols
        {
            // Returns the Symbols list itself, viewed through IEnumerable covariance, so symbols
            // added to Symbols appear here without any copy.
            get { return this.Symbols; }
        }

        public override string ToString()
        {
            // The text shown for this object is the enum name, so the ValueSymbology instance
            // reads "ValueSymbology".
            return this.SymbologyType.ToString();
        }
    }

    /// <summary>
    /// One window with a legend and a style grid on the same items; every event is written to the
    /// console.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for drag and drop, the clipboard and
        /// common dialogs.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            var styles = CreateStyles();

            var toc = new TableOfContent { Dock = DockStyle.Fill, AllowMultipleTargets = true, ConfirmDelete = true };
            var grid = new StyleSettingsControl { Dock = DockStyle.Fill, AllowMultipleTargets = true };
            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(toc);
            split.Panel2.Controls.Add(grid);
            var form = new Form { Text = "LANNOLOR.Chart.TOC example", ClientSize = new Size(1200, 700) };
            form.Controls.Add(split);
            // Set on Load, after docking has stretched the container across the 1200-pixel client
            // area. A freshly made SplitContainer still has its default size, so 400 would lie
            // outside the range SplitterDistance accepts.
            form.Load += (s, e) => split.SplitterDistance = 400;

            toc.OnAppearanceChanged += (s, e) =>
            {
                Log("TableOfContent.OnAppearanceChanged", e.Trigger, s);
                // Reassigning the legend's current list gives the grid the items as the legend now
                // holds them.
                grid.StyleAppeareanceList = toc.StyleAppeareanceList;
            };
            toc.OnAddItem += (s, e) =>
            {
                Log("TableOfContent.OnAddItem", null, s);
                var item = new StyleAppearance { Name = "new", Title = "New item", TocSource = "/data/new.csv", Visible = true };
                // The new item is added through the legend first, so the list the grid then
                // receives already contains it.
                toc.AddStyleAppearance(item);
                grid.StyleAppeareanceList = toc.StyleAppeareanceList;
            };
            toc.OnCurrentItemChanged += (s, e) => Log("TableOfContent.OnCurrentItemChanged", null, s);
            toc.OnCurrentItemGroupChanged += (s, e) => Log("TableOfContent.OnCurrentItemGroupChanged", e.Grouping, s);
            toc.OnStyleRemoved += (s, e) => Log("TableOfContent.OnStyleRemoved", null, s);
            toc.OnSequenceChanged += (s, e) => Log("TableOfContent.OnSequenceChanged", null, s);
            toc.OnDroppedObject += (s, e) => Log("TableOfContent.OnDroppedObject", null, s);
            grid.OnAppearanceChanged += (s, e) =>
            {
                // Raised after the grid stores the value; the legend is rebuilt once the edit has closed.
                Log("StyleSettingsControl.OnAppearanceChanged", e.Trigger, s);
                // The cast to Action is needed because a method group does not convert to Delegate
                // on its own.
                form.BeginInvoke((Action)toc.UpdateContent);
            };

            // Both controls start from the same list instance. Later updates pass the legend's
            // list to the grid.
            toc.StyleAppeareanceList = styles;
            grid.StyleAppeareanceList = styles;
            Application.Run(form);
        }

        private static void Log(string name, object detail, object sender)
        {
            // A sender that is neither a sequence of appearances nor a single appearance becomes a
            // one-element array holding null. It prints as "-"; a null detail prints as an empty
            // field.
            var items = sender as IEnumerable<IStyleAppearance> ?? new[] { sender as IStyleAppearance };
            Console.WriteLine("{0} {1} {2}", name, detail, string.Join(", ", items.Select(i => i == null ? "-" : i.Title)));
        }

        private static List<IStyleAppearance> CreateStyles()
        {
            // The single-symbol style is the entry that ExampleSymbology seeds, so it is changed
            // in place rather than replaced.
            var single = new ExampleSymbology { SymbologyType = SymbologyOption.SingleSymbol };
            single.SingleSymbolStyle.Shape = PointSymbolShape.Triangle;
            var byValue = new ExampleSymbology { SymbologyType = SymbologyOption.ValueSymbology };
            // Each SpecifiedSymbol pairs a data value with a caption and a style. Here "oil" and
            // "gas" carry point styles and "dry" carries an AreaSymbolStyle.
            byValue.Symbols.Add(new SpecifiedSymbol { Value = "oil", Description = "Oil well", SymbolFeature = new PointSymbolStyle { FillColor = Color.Black } });
            byValue.Symbols.Add(new SpecifiedSymbol { Value = "gas", Description = "Gas well", SymbolFeature = new PointSymbolStyle { FillColor = Color.Red, Shape = PointSymbolShape.Square } });
            byValue.Symbols.Add(new SpecifiedSymbol { Value = "dry", Description = "Dry hole", SymbolFeature = new AreaSymbolStyle() });

            // There are seven items over two sources and two targets. Track 1 holds gr, res, wells
            // and status; Track 2 holds tops, lease and dem. The items tops and wells have no
            // group, and res and dem leave Visible unset.
            return new List<IStyleAppearance>
            {
                new StyleAppearance { Name = "gr", Title = "Gamma ray", TocSource = "/data/logs/well-a.las", Target = "Track 1", TocGroupName = "Logs", ShapeType = ShapeType.Line, Width = 2, LineColor = Color.SeaGreen, Visible = true },
                new StyleAppearance { Name = "res", Title = "Resistivity", TocSource = "/data/logs/well-a.las", Target = "Track 1", TocGroupName = "Logs", ShapeType = ShapeType.Line, Width = 1, DashStyle = DashStyle.Dash, MarkerSupport = true, ShowMarker = true, MarkerStyle = PointStyle.Diamond, MarkerColor = Color.Orange },
                new StyleAppearance { Name = "tops", Title = "Formation tops", TocSource = "/data/logs/well-a.las", Target = "Track 2", ShapeType = ShapeType.Point, PointStyle = PointStyle.Triangle, Color = Color.Purple, Size = 9, Visible = true },
                new StyleAppearance { Name = "lease", Title = "Lease outline", TocSource = "/data/maps/area.shp", Target = "Track 2", TocGroupName = "Map", ShapeType = ShapeType.Polygon, Color = Color.Khaki, LineColor = Color.Brown, Width = 2, Visible = true },
                new StyleAppearance { Name = "dem", Title = "Elevation", TocSource = "/data/maps/area.shp", Target = "Track 2", TocGroupName = "Map", ShapeType = ShapeType.Raster },
                new StyleAppearance { Name = "wells", Title = "Wells", TocSource = "/data/maps/area.shp", Target = "Track 1", ShapeType = ShapeType.Point, MapSuiteSymbology = single, Visible = true },
                new StyleAppearance { Name = "status", Title = "Well status", TocSource = "/data/maps/area.shp", Target = "Track 1", TocGroupName = "Map", ShapeType = ShapeType.Point, MapSuiteSymbology = byValue, Visible = true },
            };
        }
    }
}
