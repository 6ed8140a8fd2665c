using System.Collections.Generic;
using Android.Graphics;
using Android.App;

namespace Belrelio.Core
{
    public static class CustomFonts
    {
        static Dictionary<string, Typeface> typefaces = new Dictionary<string, Typeface>();
        /// <summary>
        /// Font family names drawn with an asset font, mapped to the asset's name for GetFont.
        /// </summary>
        public static Dictionary<string, string> Names = new Dictionary<string, string>();
        /// <summary>
        /// Caches one Typeface per name, loaded from the asset name plus ".ttf". For example,
        /// "Title" loads "Title.ttf" once and reuses it afterwards.
        /// </summary>
        public static Typeface GetFont(string name)
        {
            if (!typefaces.ContainsKey(name))
            {
                typefaces[name] = Typeface.CreateFromAsset(Application.Context.Assets, name + ".ttf");
            }
            return typefaces[name];
        }
    }
}
