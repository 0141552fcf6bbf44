/*
 * Checks that TocPresenter.CreateSampleImage paints a recognisable pixel for each ShapeType
 * branch, draws a marker over a line, gives an OrangeRed image for null, and that EmptyImage is
 * transparent. It also checks that a new StyleAppearance has the listed defaults and raises
 * PropertyChanged from only some of its setters. Pixel casts each returned Image to Bitmap, so
 * every assertion relies on the samples being bitmaps.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LANNOLOR.Chart.TOC.Interface;
using Xunit;

namespace LANNOLOR.Chart.TOC.Tests
{
    /// <summary>
    /// The static sample painter and the appearance item's defaults and change notices.
    /// </summary>
    public class PresenterTests
    {
        private static Color Pixel(Image image, int x, int y)
        {
            return ((Bitmap)image).GetPixel(x, y);
        }

        [Fact]
        public void CreateSampleImage_PaintsEachShapeBranch()
        {
            var line = new StyleAppearance { ShapeType = ShapeType.Line, LineColor = Color.Red, Width = 3, DashStyle = DashStyle.Solid };
            // The line sample is expected to be opaque line colour at x 2 on row 10 and
            // transparent at row 2. This means the stroke runs across row 10 and not along the top
            // edge.
            Assert.Equal(Color.Red.ToArgb(), Pixel(TocPresenter.CreateSampleImage(line), 2, 10).ToArgb());
            Assert.Equal(0, Pixel(TocPresenter.CreateSampleImage(line), 2, 2).A);

            line.ShowMarker = true;
            line.MarkerStyle = PointStyle.Square;
            line.MarkerSize = 9;
            line.MarkerColor = Color.Blue;
            line.MarkerFillStyle = PointFillStyle.ColorBlackBorder;
            var marked = TocPresenter.CreateSampleImage(line);
            // Once ShowMarker is set, (12,10) must carry the marker colour while (2,10) keeps the
            // line colour. So the marker sits to the right and leaves the line's left end
            // uncovered.
            Assert.Equal(Color.Blue.ToArgb(), Pixel(marked, 12, 10).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), Pixel(marked, 2, 10).ToArgb());

            var point = new StyleAppearance { ShapeType = ShapeType.Point, Color = Color.Green, Size = 12, PointStyle = PointStyle.Square, MarkerFillStyle = PointFillStyle.WhiteColoredBorder };
            var pointImage = TocPresenter.CreateSampleImage(point);
            // With WhiteColoredBorder, the 12-pixel square is expected to be white inside at
            // (12,10) and to have its border in the point colour at (6,10). The corner at (1,1)
            // stays transparent.
            Assert.Equal(Color.White.ToArgb(), Pixel(pointImage, 12, 10).ToArgb());
            Assert.Equal(Color.Green.ToArgb(), Pixel(pointImage, 6, 10).ToArgb());
            Assert.Equal(0, Pixel(pointImage, 1, 1).A);

            var polygon = new StyleAppearance { ShapeType = ShapeType.Polygon, Color = Color.Yellow, LineColor = Color.Black, Width = 2 };
            var polygonImage = TocPresenter.CreateSampleImage(polygon, 30, 30);
            Assert.Equal(new Size(30, 30), polygonImage.Size);
            Assert.Equal(Color.Yellow.ToArgb(), Pixel(polygonImage, 15, 15).ToArgb());
            // A 30 by 30 request must give exactly that size, with fill colour at the centre and
            // LineColor on the outline at x 1.
            Assert.Equal(Color.Black.ToArgb(), Pixel(polygonImage, 1, 15).ToArgb());

            var raster = TocPresenter.CreateSampleImage(new StyleAppearance { ShapeType = ShapeType.Raster });
            // The raster sample is expected to be a vertical gradient: greener than blue in row 0
            // and bluer than green in row 19.
            Assert.True(Pixel(raster, 1, 0).G > Pixel(raster, 1, 0).B);
            Assert.True(Pixel(raster, 1, 19).B > Pixel(raster, 1, 19).G);

            Assert.Equal(Color.OrangeRed.ToArgb(), Pixel(TocPresenter.CreateSampleImage(null), 0, 0).ToArgb());
            Assert.Equal(0, Pixel(TocPresenter.EmptyImage(), 5, 5).A);
        }

        [Fact]
        public void StyleAppearance_HasDefaultsAndNotifiesOnlyNotifyingProperties()
        {
            var style = new StyleAppearance();
            // SourceIndex starts at int.MinValue, not 0, and TargetIndex at -1.
            Assert.Equal(int.MinValue, style.SourceIndex);
            Assert.Equal(-1, style.TargetIndex);
            Assert.Equal("Target", style.Target);
            Assert.True(style.AllowRemoveFromToc);
            Assert.Empty(style.MapSuiteSymbologyDetailList);

            var names = new List<string>();
            style.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            style.Title = "A";
            // Assigning the same Title twice still gives two notices, so the setter does not
            // compare values. The Name and TocGroupName setters give no notice at all, which the
            // exact list asserts.
            style.Title = "A";
            style.Name = "n";
            style.TocGroupName = "g";
            style.Visible = true;
            Assert.Equal(new[] { "Title", "Title", "Visible" }, names);
        }
    }
}
