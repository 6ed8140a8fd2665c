/*
 * Typefaces registered by family name, consulted before system lookup when resolving fonts.
 */
using System.Collections.Generic;
using SkiaSharp;

namespace Belrelio.Drawing.Skia
{
    public static class CustomFonts
    {
        public static Dictionary<string, SKTypeface> Fonts = new Dictionary<string, SKTypeface>();
    }
}
