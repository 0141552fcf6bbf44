/*
 * Supplies shared identifiers for appearance properties. Trigger names properties as enum values,
 * PropertyNames holds property names as string constants, and Grouping chooses between source and
 * group. Each constant's text equals the name StyleAppearance passes to its change notifications,
 * so an event's PropertyName can be compared against a constant.
 */
namespace LANNOLOR.Chart.TOC
{
    /// <summary>
    /// Unknown comes first, so it is 0 and the default of an unassigned Trigger; inserting members
    /// before others renumbers them and changes any stored or cast integer values.
    /// </summary>
    public enum Trigger
    {
        Unknown,
        DrawingIndex,
        AllowRemoveFromToc,
        TocSource,
        TocGroupName,
        Target,
        Name,
        Title,
        Visible,
        Color,
        DashStyle,
        DashStyleSupport,
        LineColor,
        MarkerColor,
        MarkerSize,
        MarkerStyle,
        MarkerFillStyle,
        ShowMarker,
        Size,
        PointStyle,
        Width,
        MapSuiteSymbology
    }

    /// <summary>
    /// Besides the appearance properties, includes Appearance, Symbol, Image, Description and
    /// Value; the last three match the IMapSuiteSymbologyDetail member names.
    /// </summary>
    public static class PropertyNames
    {
        public const string AllowRemoveFromToc = "AllowRemoveFromToc";
        public const string Appearance = "Appearance";
        public const string Color = "Color";
        public const string DashStyle = "DashStyle";
        public const string DashStyleSupport = "DashStyleSupport";
        public const string DrawingIndex = "DrawingIndex";
        public const string LineColor = "LineColor";
        public const string MapSuiteSymbology = "MapSuiteSymbology";
        public const string Name = "Name";
        public const string ShapeType = "ShapeType";
        public const string PointStyle = "PointStyle";
        public const string Size = "Size";
        public const string SourceIndex = "SourceIndex";
        public const string Symbol = "Symbol";
        public const string Target = "Target";
        public const string TargetIndex = "TargetIndex";
        public const string Title = "Title";
        public const string TocGroupName = "TocGroupName";
        public const string TocSource = "TocSource";
        public const string Visible = "Visible";
        public const string Width = "Width";
        public const string MarkerSupport = "MarkerSupport";
        public const string ShowMarker = "ShowMarker";
        public const string MarkerStyle = "MarkerStyle";
        public const string MarkerColor = "MarkerColor";
        public const string MarkerSize = "MarkerSize";
        public const string MarkerFillStyle = "MarkerFillStyle";
        public const string Image = "Image";
        public const string Description = "Description";
        public const string Value = "Value";
    }

    /// <summary>
    /// Unknown is again 0 and therefore the default value.
    /// </summary>
    public enum Grouping
    {
        Unknown,
        Source,
        Group
    }
}
