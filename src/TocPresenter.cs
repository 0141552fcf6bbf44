/*
 * Draws small preview images for style appearances, plus a transparent placeholder and a random
 * known color. CreateSampleImage picks a drawing by ShapeType, and point shapes and line markers
 * go through DrawPoint. DrawPoint builds regular polygons by placing vertices on a circle with
 * CalculateVertices and DegreesToXy. A null style or an unhandled shape gives an orange-red square
 * with a question mark, and the caller owns each returned bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LANNOLOR.Chart.TOC.Interface;

namespace LANNOLOR.Chart.TOC
{
    public static class TocPresenter 
    {
        private static readonly Random Random = new Random();
        /// <summary>
        /// Get back a random known color.
        /// </summary>
        public static Color RandomKnownColor
        {
            get
            {
                // The pick ranges over every KnownColor member. That includes system UI colors and
                // Transparent, so the result may be a window color or fully transparent.
                var values = (KnownColor[])Enum.GetValues(typeof(KnownColor));
                var color = values[Random.Next(values.Length)];
                return Color.FromKnownColor(color);
            }
        }

        /// <summary>
        /// Gets the default size of the image.
        /// </summary>
        public static Size DefaultImageSize
        {
            get { return new Size(25, 20); }
        }

        /// <summary>
        /// Create an empty image to use.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        public static Image EmptyImage(int width = 25, int height = 20)
        {
            // The new bitmap is filled with a transparent brush, so the result is a fully
            // transparent width-by-height image. The graphics and brush are disposed on return;
            // the bitmap is not.
            var image = new Bitmap(width, height);
            using var graphic = Graphics.FromImage(image);
            using var brush = new SolidBrush(Color.Transparent);
            graphic.SmoothingMode = SmoothingMode.AntiAlias;
            graphic.FillRectangle(brush, 0, 0, image.Width, image.Height);
            return image;
        }

        /// <summary>
        /// Creates a sample image.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        public static Image CreateSampleImage(IStyleAppearance style, int width = 25, int height = 20)
        {
            var image = new Bitmap(width, height);
            using var graphic = Graphics.FromImage(image);
            graphic.SmoothingMode = SmoothingMode.HighQuality;
            // A null style, or a ShapeType not handled below, falls through the switch to the
            // orange-red question-mark image.
            if (style != null)
            {
                switch (style.ShapeType)
                {
                    case ShapeType.Line:
                        var pen = new Pen(style.LineColor, style.Width) { DashStyle = style.DashStyle };
                        // The line runs edge to edge at mid-height; at the default 25 by 20 it
                        // goes from (0,10) to (25,10).
                        graphic.DrawLine(pen, new Point(0, height / 2), new Point(width, height / 2));
                        pen.Dispose();
                        if (style.ShowMarker)
                        {
                            // For markers, LineColor becomes DrawPoint's lineColor and MarkerColor
                            // its color, so the fill style decides which of the two fills the
                            // shape and which outlines it.
                            DrawPoint(graphic, style.MarkerSize, style.LineColor, style.MarkerColor, style.MarkerStyle, style.MarkerFillStyle);
                        }
                        return image;
                    case ShapeType.Point:
                        DrawPoint(graphic, style.Size, style.Color, style.Color, style.PointStyle, style.MarkerFillStyle);
                        return image;
                    case ShapeType.Polygon:
                        var solidBrush = new SolidBrush(style.Color);
                        graphic.FillRectangle(solidBrush, 0, 0, image.Width, image.Height);
                        var borderWidth = style.Width;
                        var borderPen = new Pen(style.LineColor, borderWidth) { DashStyle = style.DashStyle };
                        // The border is inset by half the pen width because a pen strokes centered
                        // on the path. With Width 2 on 25 by 20, the rectangle sits at (1,1) and
                        // measures 23 by 18, which keeps the whole stroke inside the image.
                        graphic.DrawRectangle(borderPen, borderWidth / 2, borderWidth / 2, image.Width - borderWidth, image.Height - borderWidth);
                        solidBrush.Dispose();
                        borderPen.Dispose();
                        return image;
                    case ShapeType.Raster:
                        var brush = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.LimeGreen, Color.RoyalBlue, LinearGradientMode.Vertical);
                        graphic.FillRectangle(brush, 0, 0, image.Width, image.Height);
                        brush.Dispose();
                        graphic.DrawString("R", Control.DefaultFont, Brushes.White, new PointF(8, 3));
                        return image;
                }
            }
            graphic.FillRectangle(Brushes.OrangeRed, 0, 0, image.Width, image.Height);
            graphic.DrawString("?", Control.DefaultFont, Brushes.White, new PointF(8, 3));
            return image;
        }

        /// <summary>
        /// Centers a symbol of the given pixel size on the surface. The fill style chooses the
        /// brush and pen, and the point style chooses the shape. Both brush and pen are disposed at
        /// the end, even when no shape is drawn.
        /// </summary>
        private static void DrawPoint(Graphics graphic, int size, Color lineColor, Color color, PointStyle pointStyle, PointFillStyle pointFillStyle)
        {
            // With no clip set, the visible clip bounds are the whole bitmap, so width and height
            // match the image made in CreateSampleImage.
            var rect = graphic.VisibleClipBounds;
            var width = (int)rect.Width;
            var height = (int)rect.Height;

            SolidBrush mySolidBrush;
            Pen myPen;

            switch (pointFillStyle)
            {
                default:
                    mySolidBrush = new SolidBrush(color);
                    myPen = new Pen(Color.Black, 1);
                    break;
                case PointFillStyle.ColorBlackBorder:
                    mySolidBrush = new SolidBrush(color);
                    myPen = new Pen(Color.Black, 1);
                    break;
                case PointFillStyle.ColorColoredBorder:
                    // This style swaps roles: lineColor fills the shape and color outlines it.
                    mySolidBrush = new SolidBrush(lineColor);
                    myPen = new Pen(color, 1);
                    break;
                case PointFillStyle.ColorNoBorder:
                    mySolidBrush = new SolidBrush(color);
                    myPen = new Pen(Color.Transparent, 0);
                    break;
                case PointFillStyle.TransparentColoredBorder:
                    mySolidBrush = new SolidBrush(Color.Transparent);
                    myPen = new Pen(color, 1);
                    break;
                case PointFillStyle.WhiteColoredBorder:
                    mySolidBrush = new SolidBrush(Color.White);
                    myPen = new Pen(color, 1);
                    break;
            }
            
            // Clamping keeps the shape within the image height. At height 20, a size of 30 becomes
            // 19, while a size of 8 stays 8.
            size = Math.Min(height - 1, size);
            switch (pointStyle)
            {
                default:
                    // No point style found.
                    break;
                case PointStyle.Circle:
                    graphic.FillEllipse(mySolidBrush, (width - size) / 2, (height - size) / 2, size, size);
                    graphic.DrawEllipse(myPen, (width - size) / 2, (height - size) / 2, size, size);
                    break;
                case PointStyle.Square:
                    graphic.FillRectangle(mySolidBrush, (width - size) / 2, (height - size) / 2, size, size);
                    graphic.DrawRectangle(myPen, (width - size) / 2, (height - size) / 2, size, size);
                    break;
                case PointStyle.Diamond:
                    // Four vertices starting at 0 degrees land right, top, left and bottom, which
                    // gives a diamond rather than a square. The radius is half the size, so size
                    // 19 gives 9.5.
                    var points4 = CalculateVertices(4, size / 2d, 0, new Point(width / 2, height / 2));
                    graphic.FillPolygon(mySolidBrush, points4);
                    graphic.DrawPolygon(myPen, points4);
                    break;
                case PointStyle.Triangle:
                case PointStyle.DownTriangle:
                    // 90 degrees puts the first vertex straight above the center, giving an upward
                    // apex; -90 puts it below for the downward triangle.
                    var angle3 = 90d;
                    if (pointStyle == PointStyle.DownTriangle)
                    {
                        angle3 = -90;
                    }
                    var points3 = CalculateVertices(3, size / 2d, angle3, new Point(width / 2, height / 2));
                    graphic.FillPolygon(mySolidBrush, points3);
                    graphic.DrawPolygon(myPen, points3);
                    break;
                case PointStyle.Hexagon:
                    var points6 = CalculateVertices(6, size / 2d, 0, new Point(width / 2, height / 2));
                    graphic.FillPolygon(mySolidBrush, points6);
                    graphic.DrawPolygon(myPen, points6);
                    break;
            }

            mySolidBrush.Dispose();
            myPen.Dispose();
        }

        /// <summary>
        /// Rotates the points about the center by the given angle in degrees.
        /// </summary>
        private static void Rotate(this IList<Point> points, Point center, double degrees)
        {
            //convert angle to radians
            var rad = 0.017453292519943295 * degrees;

            // Apply rotation matrix on the center point
            for (var i = 0; i < points.Count; i++)
            {
                // Rotates each point about center in place, truncating toward zero instead of
                // rounding. Because Y grows downward, positive angles turn clockwise on screen.
                var x = points[i];
                double x1 = (Math.Cos(rad) * (x.X - center.X)) - (Math.Sin(rad) * (x.Y - center.Y)) + center.X;
                double y1 = (Math.Sin(rad) * (x.X - center.X)) + (Math.Cos(rad) * (x.Y - center.Y)) + center.Y;
                points[i] = new Point((int)x1, (int)y1);
            }
        }

        /// <summary>
        /// Returns the vertices of a regular polygon spaced evenly on a circle, starting at
        /// startingAngle and stepping 360/sides degrees. Fewer than three sides throw an
        /// ArgumentException.
        /// </summary>
        private static Point[] CalculateVertices(int sides, double radius, double startingAngle, Point center)
        {
            if (sides < 3)
                throw new ArgumentException("Polygon must have 3 sides or more.");

            var points = new List<Point>();
            // With sides 4 and start 0, the loop visits 0, 90, 180 and 270 and stops before 360,
            // giving four points.
            var angle = 360d / sides;
            // Floating-point steps such as 360/6 could in rare cases add an extra vertex.
            for (double i = startingAngle; i < startingAngle + 360d; i += angle)
            {
                points.Add(DegreesToXy(i, radius, center));
            }
            return points.ToArray();
        }

        private static Point DegreesToXy(double degrees, double radius, Point origin)
        {
            Point xy = new Point();
            double radians = degrees * Math.PI / 180.0;
            xy.X = (int)Math.Round(Math.Cos(radians) * radius + origin.X);
            // Negating the angle flips Y for screen coordinates, so angles grow counter-clockwise.
            // At 90 degrees, radius 9.5 and origin (12,10), Y is round(0.5), which Math.Round's
            // banker's rounding makes 0, the top row.
            xy.Y = (int)Math.Round(Math.Sin(-radians) * radius + origin.Y);
            return xy;
        }

    }
}
