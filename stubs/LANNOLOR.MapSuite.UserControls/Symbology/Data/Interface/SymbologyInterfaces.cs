// Stand-in for the outside library LANNOLOR.MapSuite.UserControls (not the real product; see README).
namespace LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface
{
    using System.Collections.Generic;
    using LANNOLOR.MapSuite.UserControls.Symbology.Data;

    /// <summary>How a symbology draws its features.</summary>
    public enum SymbologyOption
    {
        Unknown,
        SingleSymbol,
        ValueSymbology,
        AdvanceSymbology
    }

    /// <summary>A symbol for the features matching one value or rule.</summary>
    public interface ISpecifiedSymbol
    {
        /// <summary>Gets the symbology type the symbol belongs to.</summary>
        SymbologyOption SymbolType { get; }

        /// <summary>Gets the legend description.</summary>
        string Description { get; }

        /// <summary>Gets the value the symbol stands for.</summary>
        string Value { get; }

        /// <summary>Gets the style that draws the symbol.</summary>
        SymbolStyle SymbolFeature { get; }
    }

    /// <summary>A point symbology; styles keyed by symbology type.</summary>
    public interface IMapSuitePoint
    {
        IDictionary<SymbologyOption, PointSymbolStyle> PointStyles { get; }
    }

    /// <summary>A line symbology; styles keyed by symbology type.</summary>
    public interface IMapSuitePolyline
    {
        IDictionary<SymbologyOption, LineSymbolStyle> PolylineStyles { get; }
    }

    /// <summary>An area symbology; styles keyed by symbology type.</summary>
    public interface IMapSuitePolygon
    {
        IDictionary<SymbologyOption, AreaSymbolStyle> PolygonStyles { get; }
    }
}
