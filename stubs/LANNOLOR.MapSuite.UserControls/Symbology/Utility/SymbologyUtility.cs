// Stand-in for the outside library LANNOLOR.MapSuite.UserControls (not the real product; see README).
namespace LANNOLOR.MapSuite.UserControls.Symbology.Utility
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using LANNOLOR.MapSuite.UserControls.Symbology.Data;

    /// <summary>
    /// Helpers for symbology samples.
    /// </summary>
    public static class SymbologyUtility
    {
        /// <summary>
        /// Draws the style into a new transparent bitmap; a null style gives a blank bitmap.
        /// </summary>
        public static Bitmap CreateStyleSample(SymbolStyle style, int width, int height)
        {
            var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            if (style != null)
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    var bounds = new Rectangle(1, 1, bitmap.Width - 3, bitmap.Height - 3);
                    style.Draw(graphics, bounds);
                }
            }

            return bitmap;
        }
    }
}
