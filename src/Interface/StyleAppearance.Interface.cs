/*
 * Declares the enums and interfaces that describe how an entry is drawn: shape kind, point and
 * marker glyphs with their fill modes, line dashing, colors and sizes. Source, group, target and
 * visibility data sit in a base interface that IStyleAppearance extends.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace LANNOLOR.Chart.TOC.Interface
{
    public enum PointStyle
    {
        Square,
        Diamond,
        Triangle,
        DownTriangle,
        Hexagon,
        Circle,
        /// <summary>
        /// Obsolete with no message and no error flag, so code that uses Other still compiles, with
        /// only a warning.
        /// </summary>
        [System.Obsolete()]
        Other
    }

    public enum PointFillStyle
    {
        TransparentColoredBorder,
        WhiteColoredBorder,
        ColorColoredBorder,
        ColorBlackBorder,
        ColorNoBorder
    }

    public enum ShapeType
    {
        Line,
        Point,
        Polygon,
        Raster
    }

    /// <summary>
    /// Pairs an image with value and description text.
    /// </summary>
    public interface IMapSuiteSymbologyDetail
    {
        Image Image { get; set; }

        string Value { get; set; }

        string Description { get; set; }
    }

    /// <summary>
    /// Implementers must supply both the drawing members here and the placement members of
    /// IStyleAppearanceBase.
    /// </summary>
    public interface IStyleAppearance : IStyleAppearanceBase
    {
        ShapeType ShapeType { get; set; }

        bool AllowRemoveFromToc { get; set; }

        int DrawingIndex { get; set; }

        string Name { get; set; }

        string Title { get; set; }

        Color Color { get; set; }

        Color LineColor { get; set; }

        int Size { get; set; }

        int Width { get; set; }

        PointStyle PointStyle { get; set; }

        bool DashStyleSupport { get; set; }

        DashStyle DashStyle { get; set; }

        bool MarkerSupport { get; set; }

        bool ShowMarker { get; set; }

        PointStyle MarkerStyle { get; set; }

        int MarkerSize { get; set; }

        Color MarkerColor { get; set; }

        PointFillStyle MarkerFillStyle { get; set; }

        IMapSuiteSymbology MapSuiteSymbology { get; set; }
    }

    public interface IStyleAppearanceBase
    {
        string TocSource { get; set; }

        string TocGroupName { get; set; }

        bool Visible { get; set; }

        int SourceIndex { get; set; }

        string Target { get; set; }

        int TargetIndex { get; set; }
    }
}
