using System.Collections.Generic;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Chart.TOC.Interface
{
    /// <summary>
    /// The symbology of a series; the library's caller hands in the instances.
    /// </summary>
    public interface IMapSuiteSymbology
    {
        SymbologyOption SymbologyType { get; }

        IEnumerable<ISpecifiedSymbol> SpecifiedSymbols { get; }
    }
}
