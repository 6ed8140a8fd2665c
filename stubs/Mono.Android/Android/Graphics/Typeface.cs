// Stand-in for Android's android.graphics.Typeface (Mono.Android's Android.Graphics.Typeface and the TypefaceStyle
// enum): called members only, handed on to SkiaSharp's SKTypeface.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    [Flags]
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    /// <summary>
    /// A font face: a family in a style, or a font file.
    /// </summary>
    public class Typeface
    {
        private Typeface(SKTypeface typeface)
        {
            SKTypeface = typeface;
        }

        internal SKTypeface SKTypeface { get; private set; }

        /// <summary>
        /// The family in the style; an unknown family gives the default face in that style.
        /// </summary>
        public static Typeface Create(string familyName, TypefaceStyle style)
        {
            SKFontStyle fontStyle = style == TypefaceStyle.BoldItalic ? SKFontStyle.BoldItalic
                : style == TypefaceStyle.Bold ? SKFontStyle.Bold
                : style == TypefaceStyle.Italic ? SKFontStyle.Italic : SKFontStyle.Normal;
            return new Typeface(SKTypeface.FromFamilyName(familyName, fontStyle) ?? SKTypeface.Default);
        }

        /// <summary>
        /// The face in a font file; a file that is missing or not a font throws, as on Android.
        /// </summary>
        public static Typeface CreateFromFile(string path)
        {
            SKTypeface typeface = File.Exists(path) ? SKTypeface.FromFile(path) : null;
            if (typeface == null)
            {
                throw new Java.Lang.RuntimeException("Font asset not found " + path);
            }

            return new Typeface(typeface);
        }

        /// <summary>
        /// The face in a font file of the app's assets; a missing asset throws, as on Android.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path)
        {
            SKTypeface typeface = null;
            try
            {
                using (Stream stream = mgr.Open(path))
                {
                    typeface = SKTypeface.FromStream(stream);
                }
            }
            catch (IOException)
            {
            }

            if (typeface == null)
            {
                throw new Java.Lang.RuntimeException("Font asset not found " + path);
            }

            return new Typeface(typeface);
        }
    }
}
