/*
 * Plain holder for one sample: its image and, for specified symbols, the value and description.
 */
using System.Drawing;
using LANNOLOR.Chart.TOC.Interface;

namespace LANNOLOR.Chart.TOC
{
    public class MapSuiteSymbologyDetail : IMapSuiteSymbologyDetail
    {
        public Image Image { get; set; }

        public string Value { get; set; }

        public string Description { get; set; }
    }
}
