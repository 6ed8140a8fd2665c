/*
 * Shared registry mapping font family names to typefaces, checked before the system font lookup.
 */
using SkiaSharp;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public static class CustomFonts
    {
        public static Dictionary<string, SKTypeface> Fonts = new Dictionary<string, SKTypeface>();
    }
}
