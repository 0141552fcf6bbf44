/*
 * Supplies a small symbology type for the tests and checks two symbology helpers. One is
 * MapSuitePresenter.CreateStyleSamples, which turns a symbology into sample entries with an image,
 * a value and a description. The other is MapSuiteSymbolSettingForm, whose Apply button is
 * expected to close the dialog with OK. TestSymbology implements both the symbology and the
 * polyline interface, so a single-symbol sample is drawn from its polyline style. ByValue builds a
 * value symbology whose symbols hold point styles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Chart.TOC.GUI;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using Xunit;

namespace LANNOLOR.Chart.TOC.Tests
{
    /// <summary>
    /// A caller's symbology, as the library's callers hand them in.
    /// </summary>
    internal class TestSymbology : IMapSuiteSymbology, IMapSuitePolyline
    {
        public SymbologyOption SymbologyType { get; set; }

        public IDictionary<SymbologyOption, LineSymbolStyle> PolylineStyles { get; } =
            new Dictionary<SymbologyOption, LineSymbolStyle> { { SymbologyOption.SingleSymbol, new LineSymbolStyle { Color = Color.Red, Width = 4 } } };

        public List<SpecifiedSymbol> Symbols { get; } = new List<SpecifiedSymbol>();

        public IEnumerable<ISpecifiedSymbol> SpecifiedSymbols
        {
            get { return this.Symbols; }
        }

        public static TestSymbology ByValue(params string[] values)
        {
            var symbology = new TestSymbology { SymbologyType = SymbologyOption.ValueSymbology };
            // Each description is the value plus " desc", so "a" becomes "a desc", and the grid
            // tests assert that form.
            symbology.Symbols.AddRange(values.Select(v => new SpecifiedSymbol { Value = v, Description = v + " desc", SymbolFeature = new PointSymbolStyle() }));
            return symbology;
        }
    }

    public class SymbologyTests
    {
        [Fact]
        public void CreateStyleSamples_GivesOneSampleForSingleSymbolAndOneDetailPerSymbolOfTheCurrentType()
        {
            // A null symbology is expected to give null, not an empty list.
            Assert.Null(MapSuitePresenter.CreateStyleSamples(null));

            // The 20 and 10 are the sample's width and height, and the pixel (10, 5) checked below
            // is its centre.
            var single = MapSuitePresenter.CreateStyleSamples(new TestSymbology { SymbologyType = SymbologyOption.SingleSymbol }, 20, 10);
            var sample = Assert.Single(single);
            Assert.Null(sample.Value);
            Assert.Equal(new Size(20, 10), sample.Image.Size);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)sample.Image).GetPixel(10, 5).ToArgb());

            var byValue = TestSymbology.ByValue("a", "b", "c");
            // The symbology stays ValueSymbology while the middle symbol is marked
            // AdvanceSymbology. Only symbols of the current type are expected back, so "b" is
            // dropped and "a" and "c" remain.
            byValue.Symbols[1].SymbolType = SymbologyOption.AdvanceSymbology;
            var details = MapSuitePresenter.CreateStyleSamples(byValue);
            Assert.Equal(new[] { "a", "c" }, details.Select(d => d.Value));
            Assert.Equal("c desc", details[1].Description);
            Assert.NotNull(details[1].Image);
        }

        [Fact]
        public void SymbolSettingForm_ApplyClosesWithOkAndReadsTheSymbologyBack()
        {
            var symbology = TestSymbology.ByValue("a");
            using (var form = new MapSuiteSymbolSettingForm { MapSuiteSymbology = symbology })
            using (var timer = new Timer { Interval = 100 })
            {
                // ShowDialog blocks the test, so a timer tick on the dialog's message loop presses
                // Apply. The timer is stopped first so that it fires only once.
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Find<Button>(form).Single(b => b.Text == "Apply").PerformClick();
                };
                timer.Start();
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Same(symbology, form.MapSuiteSymbology);
            }
        }

        /// <summary>
        /// Walks the whole control tree and yields every match, each child's descendants before the
        /// child itself.
        /// </summary>
        internal static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            return parent.Controls.Cast<Control>().SelectMany(c => Find<T>(c).Concat(c is T ? new[] { (T)c } : new T[0]));
        }
    }
}
