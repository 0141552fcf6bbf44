/*
 * Turns a symbology into a list of sample-image details. A single-symbol symbology yields exactly
 * one detail that holds only an image. Any other symbology type yields one detail per specified
 * symbol whose SymbolType matches, with its description, value and a rendered sample.
 * SymbologyUtility.CreateStyleSample draws every image at the requested size, which defaults to 16
 * by 16.
 */
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Utility;

namespace LANNOLOR.Chart.TOC.GUI
{
    public class MapSuitePresenter
    {
        public static List<MapSuiteSymbologyDetail> CreateStyleSamples(IMapSuiteSymbology mapSuiteSymbology, int width = 16, int height = 16)
        {
            // A null symbology returns null rather than an empty list, so callers have to handle
            // both.
            if (mapSuiteSymbology == null) return null;

            var mapSuiteSymbologyDetailCollection = new List<MapSuiteSymbologyDetail>();
            if (mapSuiteSymbology.SymbologyType == SymbologyOption.SingleSymbol)
            {
                // The three casts below run in order and each match overwrites bmp. An object
                // implementing several geometry interfaces therefore ends with the polygon sample.
                // Matching none leaves bmp null, and the single detail is added with no image.
                var bmp = default(System.Drawing.Bitmap);

                var mapSuitePoint = mapSuiteSymbology as IMapSuitePoint;
                if (mapSuitePoint != null)
                {
                    // The style dictionaries are keyed by symbology type, which in this branch is
                    // always SingleSymbol.
                    bmp = SymbologyUtility.CreateStyleSample(mapSuitePoint.PointStyles[mapSuiteSymbology.SymbologyType], width, height);
                }

                var mapSuitePolyline = mapSuiteSymbology as IMapSuitePolyline;
                if (mapSuitePolyline != null)
                {
                    bmp = SymbologyUtility.CreateStyleSample(mapSuitePolyline.PolylineStyles[mapSuiteSymbology.SymbologyType], width, height);
                }
                
                var mapSuitePolygon = mapSuiteSymbology as IMapSuitePolygon;
                if (mapSuitePolygon != null)
                {
                    bmp = SymbologyUtility.CreateStyleSample(mapSuitePolygon.PolygonStyles[mapSuiteSymbology.SymbologyType], width, height);
                }

                mapSuiteSymbologyDetailCollection.Add(new MapSuiteSymbologyDetail{Image = bmp });
            }
            else
            {
                var specifiedSymbols = mapSuiteSymbology.SpecifiedSymbols;
                // A symbology whose type matches no specified symbol produces an empty list.
                var specifiedSymbolList = specifiedSymbols.Where(s => s.SymbolType == mapSuiteSymbology.SymbologyType);

                foreach (var setting in specifiedSymbolList)
                {
                    var mapSuiteSymbologyDetail = new MapSuiteSymbologyDetail
                    {
                        Description = setting.Description,
                        Value = setting.Value,
                        Image = SymbologyUtility.CreateStyleSample(setting.SymbolFeature, width, height)
                    };
                    mapSuiteSymbologyDetailCollection.Add(mapSuiteSymbologyDetail);
                }
            }
            return mapSuiteSymbologyDetailCollection;
        }
    }
}
