/*
 * Resolves RichTextKit text styles to SkiaSharp typefaces registered at runtime, keyed by family
 * name, bold flag and italic flag. A lookup tries the exact style first, then the family's regular
 * face, then the base mapper.
 */
using System.Collections.Generic;
using SkiaSharp;
using Topten.RichTextKit;

namespace Belrelio.Drawing.Skia
{
    public class WebFontMapper : FontMapper
    {
        public static readonly WebFontMapper Instance = new WebFontMapper();
        private readonly Dictionary<(string fontFamily, bool bold, bool italic), SKTypeface> _fonts = 
            new Dictionary<(string , bool , bool), SKTypeface>();

        public void RegisterFontface(SKTypeface typeface)
        {

            // A later face with the same family and flags replaces the earlier one.
            _fonts[(typeface.FamilyName, typeface.IsBold, typeface.IsItalic)] = typeface;
        }

        public override SKTypeface TypefaceFromStyle(IStyle style, bool ignoreFontVariants)
        {
            // Weights above 400 count as bold, so weight 500 matches a bold face and 400 does not.
            if (_fonts.TryGetValue((style.FontFamily,  style.FontWeight > 400, style.FontItalic), out var font))
            {
                return font;
            }
            
            // A registered regular face is used for any unmatched weight or slant of that family.
            if (_fonts.TryGetValue((style.FontFamily, false, false), out var normalFont))
            {
                return normalFont;
            }
            return base.TypefaceFromStyle(style, ignoreFontVariants);
        }
    }
}
