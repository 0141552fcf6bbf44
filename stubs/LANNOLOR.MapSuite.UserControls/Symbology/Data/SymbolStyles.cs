// Stand-in for the outside library LANNOLOR.MapSuite.UserControls (not the real product; see README).
namespace LANNOLOR.MapSuite.UserControls.Symbology.Data
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

    /// <summary>Base of all styles; expandable in a property grid.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class SymbolStyle
    {
        /// <summary>Draws the style into the bounds.</summary>
        public abstract void Draw(Graphics graphics, Rectangle bounds);
    }

    /// <summary>Shape of a point symbol.</summary>
    public enum PointSymbolShape
    {
        Circle,
        Square,
        Triangle
    }

    /// <summary>Style of a point symbol.</summary>
    public class PointSymbolStyle : SymbolStyle
    {
        public PointSymbolShape Shape { get; set; }

        public Color FillColor { get; set; } = Color.Red;

        public Color OutlineColor { get; set; } = Color.Black;

        /// <summary>Gets or sets the size in pixels.</summary>
        public int Size { get; set; } = 10;

        /// <inheritdoc />
        public override void Draw(Graphics graphics, Rectangle bounds)
        {
            int s = Math.Max(2, Math.Min(this.Size, Math.Min(bounds.Width, bounds.Height)));
            var r = new Rectangle(bounds.X + (bounds.Width - s) / 2, bounds.Y + (bounds.Height - s) / 2, s - 1, s - 1);
            var path = new GraphicsPath();
            if (this.Shape == PointSymbolShape.Circle) path.AddEllipse(r);
            else if (this.Shape == PointSymbolShape.Square) path.AddRectangle(r);
            else path.AddPolygon(new[] { new Point(r.Left + r.Width / 2, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom) });
            using (path)
            using (var brush = new SolidBrush(this.FillColor))
            using (var pen = new Pen(this.OutlineColor))
            {
                graphics.FillPath(brush, path);
                graphics.DrawPath(pen, path);
            }
        }
    }

    /// <summary>Style of a line.</summary>
    public class LineSymbolStyle : SymbolStyle
    {
        public Color Color { get; set; } = Color.Blue;

        /// <summary>Gets or sets the width in pixels.</summary>
        public int Width { get; set; } = 2;

        public DashStyle DashStyle { get; set; }

        /// <inheritdoc />
        public override void Draw(Graphics graphics, Rectangle bounds)
        {
            using (var pen = new Pen(this.Color, Math.Max(1, Math.Min(this.Width, bounds.Height))))
            {
                pen.DashStyle = this.DashStyle == DashStyle.Custom ? DashStyle.Solid : this.DashStyle;
                graphics.DrawLine(pen, bounds.Left, bounds.Top + bounds.Height / 2f, bounds.Right, bounds.Top + bounds.Height / 2f);
            }
        }
    }

    /// <summary>Style of an area.</summary>
    public class AreaSymbolStyle : SymbolStyle
    {
        public Color FillColor { get; set; } = Color.LightGreen;

        public Color OutlineColor { get; set; } = Color.DarkGreen;

        /// <summary>Gets or sets the outline width in pixels (0: none).</summary>
        public int OutlineWidth { get; set; } = 1;

        /// <inheritdoc />
        public override void Draw(Graphics graphics, Rectangle bounds)
        {
            var b = bounds;
            var points = new[] { new Point(b.Left, b.Top + b.Height / 4), new Point(b.Right - b.Width / 3, b.Top), new Point(b.Right, b.Bottom - b.Height / 4), new Point(b.Left + b.Width / 3, b.Bottom) };
            using (var brush = new SolidBrush(this.FillColor))
            using (var pen = new Pen(this.OutlineColor, Math.Max(1, this.OutlineWidth)))
            {
                graphics.FillPolygon(brush, points);
                if (this.OutlineWidth > 0) graphics.DrawPolygon(pen, points);
            }
        }
    }

    /// <summary>A symbol for the features matching one value or rule.</summary>
    public class SpecifiedSymbol : ISpecifiedSymbol
    {
        public SymbologyOption SymbolType { get; set; } = SymbologyOption.ValueSymbology;

        public string Description { get; set; }

        public string Value { get; set; }

        public SymbolStyle SymbolFeature { get; set; }

        /// <inheritdoc />
        public override string ToString() => this.Value ?? base.ToString();
    }
}
