/*
 * Turns color text into Color values. A static constructor fills a table of lowercase web color
 * names, and each entry is built by passing its "#rrggbb" text back through GetColorFromName.
 * Later calls try the table first. They then try, in order, an "rgb(r,g,b)" form, a six- or
 * eight-digit hex form with an optional '#', and a list of three or four decimal numbers split on
 * commas or spaces. Null or empty input, and text that matches none of these, gives Colors.Black,
 * the same value "#000000" gives, so a caller cannot tell a failed parse from a real black.
 */
using System;
using System.Windows.Media;
using Belrelio;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Color utilities.
    /// </summary>
    public static class ColorUtils
    {
        /// <summary>
        /// Webcolors by name.
        /// </summary>
        private static readonly Dictionary<string, Color> colors;

        /// <summary>
        /// Initializes the <see cref="ColorUtils"/> class.
        /// </summary>
        static ColorUtils()
        {
            // The table must exist before the first Add. Each Add first evaluates
            // GetColorFromName, which reads this field through ContainsKey, and with a null field
            // that lookup would throw. While the table is being built, its keys are plain names
            // and never start with '#'. So each lookup misses and the hex branch makes the color:
            // "#f0f8ff" gives A=255, R=0xf0=240, G=0xf8=248, B=0xff=255.
            ColorUtils.colors = new Dictionary<string, Color>();
            // Dictionary.Add throws on a key that is already present, so every name in this list
            // must be distinct. Keys are stored in lowercase because GetColorFromName lowercases
            // its input before the lookup, so "AliceBlue" also finds this entry.
            ColorUtils.colors.Add("aliceblue", ColorUtils.GetColorFromName("#f0f8ff"));
            ColorUtils.colors.Add("antiquewhite", ColorUtils.GetColorFromName("#faebd7"));
            ColorUtils.colors.Add("aqua", ColorUtils.GetColorFromName("#00ffff"));
            ColorUtils.colors.Add("aquamarine", ColorUtils.GetColorFromName("#7fffd4"));
            ColorUtils.colors.Add("azure", ColorUtils.GetColorFromName("#f0ffff"));
            ColorUtils.colors.Add("beige", ColorUtils.GetColorFromName("#f5f5dc"));
            ColorUtils.colors.Add("bisque", ColorUtils.GetColorFromName("#ffe4c4"));
            ColorUtils.colors.Add("black", ColorUtils.GetColorFromName("#000000"));
            ColorUtils.colors.Add("blanchedalmond", ColorUtils.GetColorFromName("#ffebcd"));
            ColorUtils.colors.Add("blue", ColorUtils.GetColorFromName("#0000ff"));
            ColorUtils.colors.Add("blueviolet", ColorUtils.GetColorFromName("#8a2be2"));
            ColorUtils.colors.Add("brown", ColorUtils.GetColorFromName("#a52a2a"));
            ColorUtils.colors.Add("burlywood", ColorUtils.GetColorFromName("#deb887"));
            ColorUtils.colors.Add("cadetblue", ColorUtils.GetColorFromName("#5f9ea0"));
            ColorUtils.colors.Add("chartreuse", ColorUtils.GetColorFromName("#7fff00"));
            ColorUtils.colors.Add("chocolate", ColorUtils.GetColorFromName("#d2691e"));
            ColorUtils.colors.Add("coral", ColorUtils.GetColorFromName("#ff7f50"));
            ColorUtils.colors.Add("cornflowerblue", ColorUtils.GetColorFromName("#6495ed"));
            ColorUtils.colors.Add("cornsilk", ColorUtils.GetColorFromName("#fff8dc"));
            ColorUtils.colors.Add("crimson", ColorUtils.GetColorFromName("#dc143c"));
            // Distinct names may share one color. "cyan" gets the same "#00ffff" as "aqua", so
            // looking up either name returns equal Color values.
            ColorUtils.colors.Add("cyan", ColorUtils.GetColorFromName("#00ffff"));
            ColorUtils.colors.Add("darkblue", ColorUtils.GetColorFromName("#00008b"));
            ColorUtils.colors.Add("darkcyan", ColorUtils.GetColorFromName("#008b8b"));
            ColorUtils.colors.Add("darkgoldenrod", ColorUtils.GetColorFromName("#b8860b"));
            ColorUtils.colors.Add("darkgray", ColorUtils.GetColorFromName("#a9a9a9"));
            ColorUtils.colors.Add("darkgreen", ColorUtils.GetColorFromName("#006400"));
            ColorUtils.colors.Add("darkkhaki", ColorUtils.GetColorFromName("#bdb76b"));
            ColorUtils.colors.Add("darkmagenta", ColorUtils.GetColorFromName("#8b008b"));
            ColorUtils.colors.Add("darkolivegreen", ColorUtils.GetColorFromName("#556b2f"));
            ColorUtils.colors.Add("darkorange", ColorUtils.GetColorFromName("#ff8c00"));
            ColorUtils.colors.Add("darkorchid", ColorUtils.GetColorFromName("#9932cc"));
            ColorUtils.colors.Add("darkred", ColorUtils.GetColorFromName("#8b0000"));
            ColorUtils.colors.Add("darksalmon", ColorUtils.GetColorFromName("#e9967a"));
            ColorUtils.colors.Add("darkseagreen", ColorUtils.GetColorFromName("#8fbc8f"));
            ColorUtils.colors.Add("darkslateblue", ColorUtils.GetColorFromName("#483d8b"));
            ColorUtils.colors.Add("darkslategray", ColorUtils.GetColorFromName("#2f4f4f"));
            ColorUtils.colors.Add("darkturquoise", ColorUtils.GetColorFromName("#00ced1"));
            ColorUtils.colors.Add("darkviolet", ColorUtils.GetColorFromName("#9400d3"));
            ColorUtils.colors.Add("deeppink", ColorUtils.GetColorFromName("#ff1493"));
            ColorUtils.colors.Add("deepskyblue", ColorUtils.GetColorFromName("#00bfff"));
            ColorUtils.colors.Add("dimgray", ColorUtils.GetColorFromName("#696969"));
            ColorUtils.colors.Add("dodgerblue", ColorUtils.GetColorFromName("#1e90ff"));
            ColorUtils.colors.Add("firebrick", ColorUtils.GetColorFromName("#b22222"));
            ColorUtils.colors.Add("floralwhite", ColorUtils.GetColorFromName("#fffaf0"));
            ColorUtils.colors.Add("forestgreen", ColorUtils.GetColorFromName("#228b22"));
            ColorUtils.colors.Add("fuchsia", ColorUtils.GetColorFromName("#ff00ff"));
            ColorUtils.colors.Add("gainsboro", ColorUtils.GetColorFromName("#dcdcdc"));
            ColorUtils.colors.Add("ghostwhite", ColorUtils.GetColorFromName("#f8f8ff"));
            ColorUtils.colors.Add("gold", ColorUtils.GetColorFromName("#ffd700"));
            ColorUtils.colors.Add("goldenrod", ColorUtils.GetColorFromName("#daa520"));
            ColorUtils.colors.Add("gray", ColorUtils.GetColorFromName("#808080"));
            ColorUtils.colors.Add("green", ColorUtils.GetColorFromName("#008000"));
            ColorUtils.colors.Add("greenyellow", ColorUtils.GetColorFromName("#adff2f"));
            ColorUtils.colors.Add("honeydew", ColorUtils.GetColorFromName("#f0fff0"));
            ColorUtils.colors.Add("hotpink", ColorUtils.GetColorFromName("#ff69b4"));
            ColorUtils.colors.Add("indianred", ColorUtils.GetColorFromName("#cd5c5c"));
            ColorUtils.colors.Add("indigo", ColorUtils.GetColorFromName("#4b0082"));
            ColorUtils.colors.Add("ivory", ColorUtils.GetColorFromName("#fffff0"));
            ColorUtils.colors.Add("khaki", ColorUtils.GetColorFromName("#f0e68c"));
            ColorUtils.colors.Add("lavender", ColorUtils.GetColorFromName("#e6e6fa"));
            ColorUtils.colors.Add("lavenderblush", ColorUtils.GetColorFromName("#fff0f5"));
            ColorUtils.colors.Add("lawngreen", ColorUtils.GetColorFromName("#7cfc00"));
            ColorUtils.colors.Add("lemonchiffon", ColorUtils.GetColorFromName("#fffacd"));
            ColorUtils.colors.Add("lightblue", ColorUtils.GetColorFromName("#add8e6"));
            ColorUtils.colors.Add("lightcoral", ColorUtils.GetColorFromName("#f08080"));
            ColorUtils.colors.Add("lightcyan", ColorUtils.GetColorFromName("#e0ffff"));
            ColorUtils.colors.Add("lightgoldenrodyellow", ColorUtils.GetColorFromName("#fafad2"));
            ColorUtils.colors.Add("lightgreen", ColorUtils.GetColorFromName("#90ee90"));
            // Both spellings of this name are registered, so "lightgray" and "lightgrey" give the
            // same color.
            ColorUtils.colors.Add("lightgray", ColorUtils.GetColorFromName("#d3d3d3"));
            ColorUtils.colors.Add("lightgrey", ColorUtils.GetColorFromName("#d3d3d3"));
            ColorUtils.colors.Add("lightpink", ColorUtils.GetColorFromName("#ffb6c1"));
            ColorUtils.colors.Add("lightsalmon", ColorUtils.GetColorFromName("#ffa07a"));
            ColorUtils.colors.Add("lightseagreen", ColorUtils.GetColorFromName("#20b2aa"));
            ColorUtils.colors.Add("lightskyblue", ColorUtils.GetColorFromName("#87cefa"));
            ColorUtils.colors.Add("lightslategray", ColorUtils.GetColorFromName("#778899"));
            ColorUtils.colors.Add("lightsteelblue", ColorUtils.GetColorFromName("#b0c4de"));
            ColorUtils.colors.Add("lightyellow", ColorUtils.GetColorFromName("#ffffe0"));
            ColorUtils.colors.Add("lime", ColorUtils.GetColorFromName("#00ff00"));
            ColorUtils.colors.Add("limegreen", ColorUtils.GetColorFromName("#32cd32"));
            ColorUtils.colors.Add("linen", ColorUtils.GetColorFromName("#faf0e6"));
            // "magenta" shares "#ff00ff" with "fuchsia". Only the exact names listed here are in
            // the table: "grey" on its own is absent and falls through every branch to black.
            ColorUtils.colors.Add("magenta", ColorUtils.GetColorFromName("#ff00ff"));
            ColorUtils.colors.Add("maroon", ColorUtils.GetColorFromName("#800000"));
            ColorUtils.colors.Add("mediumaquamarine", ColorUtils.GetColorFromName("#66cdaa"));
            ColorUtils.colors.Add("mediumblue", ColorUtils.GetColorFromName("#0000cd"));
            ColorUtils.colors.Add("mediumorchid", ColorUtils.GetColorFromName("#ba55d3"));
            ColorUtils.colors.Add("mediumpurple", ColorUtils.GetColorFromName("#9370db"));
            ColorUtils.colors.Add("mediumseagreen", ColorUtils.GetColorFromName("#3cb371"));
            ColorUtils.colors.Add("mediumslateblue", ColorUtils.GetColorFromName("#7b68ee"));
            ColorUtils.colors.Add("mediumspringgreen", ColorUtils.GetColorFromName("#00fa9a"));
            ColorUtils.colors.Add("mediumturquoise", ColorUtils.GetColorFromName("#48d1cc"));
            ColorUtils.colors.Add("mediumvioletred", ColorUtils.GetColorFromName("#c71585"));
            ColorUtils.colors.Add("midnightblue", ColorUtils.GetColorFromName("#191970"));
            ColorUtils.colors.Add("mintcream", ColorUtils.GetColorFromName("#f5fffa"));
            ColorUtils.colors.Add("mistyrose", ColorUtils.GetColorFromName("#ffe4e1"));
            ColorUtils.colors.Add("moccasin", ColorUtils.GetColorFromName("#ffe4b5"));
            ColorUtils.colors.Add("navajowhite", ColorUtils.GetColorFromName("#ffdead"));
            ColorUtils.colors.Add("navy", ColorUtils.GetColorFromName("#000080"));
            ColorUtils.colors.Add("oldlace", ColorUtils.GetColorFromName("#fdf5e6"));
            ColorUtils.colors.Add("olive", ColorUtils.GetColorFromName("#808000"));
            ColorUtils.colors.Add("olivedrab", ColorUtils.GetColorFromName("#6b8e23"));
            ColorUtils.colors.Add("orange", ColorUtils.GetColorFromName("#ffa500"));
            ColorUtils.colors.Add("orangered", ColorUtils.GetColorFromName("#ff4500"));
            ColorUtils.colors.Add("orchid", ColorUtils.GetColorFromName("#da70d6"));
            ColorUtils.colors.Add("palegoldenrod", ColorUtils.GetColorFromName("#eee8aa"));
            ColorUtils.colors.Add("palegreen", ColorUtils.GetColorFromName("#98fb98"));
            ColorUtils.colors.Add("paleturquoise", ColorUtils.GetColorFromName("#afeeee"));
            ColorUtils.colors.Add("palevioletred", ColorUtils.GetColorFromName("#db7093"));
            ColorUtils.colors.Add("papayawhip", ColorUtils.GetColorFromName("#ffefd5"));
            ColorUtils.colors.Add("peachpuff", ColorUtils.GetColorFromName("#ffdab9"));
            ColorUtils.colors.Add("peru", ColorUtils.GetColorFromName("#cd853f"));
            ColorUtils.colors.Add("pink", ColorUtils.GetColorFromName("#ffc0cb"));
            ColorUtils.colors.Add("plum", ColorUtils.GetColorFromName("#dda0dd"));
            ColorUtils.colors.Add("powderblue", ColorUtils.GetColorFromName("#b0e0e6"));
            ColorUtils.colors.Add("purple", ColorUtils.GetColorFromName("#800080"));
            ColorUtils.colors.Add("red", ColorUtils.GetColorFromName("#ff0000"));
            ColorUtils.colors.Add("rosybrown", ColorUtils.GetColorFromName("#bc8f8f"));
            ColorUtils.colors.Add("royalblue", ColorUtils.GetColorFromName("#4169e1"));
            ColorUtils.colors.Add("saddlebrown", ColorUtils.GetColorFromName("#8b4513"));
            ColorUtils.colors.Add("salmon", ColorUtils.GetColorFromName("#fa8072"));
            ColorUtils.colors.Add("sandybrown", ColorUtils.GetColorFromName("#f4a460"));
            ColorUtils.colors.Add("seagreen", ColorUtils.GetColorFromName("#2e8b57"));
            ColorUtils.colors.Add("seashell", ColorUtils.GetColorFromName("#fff5ee"));
            ColorUtils.colors.Add("sienna", ColorUtils.GetColorFromName("#a0522d"));
            ColorUtils.colors.Add("silver", ColorUtils.GetColorFromName("#c0c0c0"));
            ColorUtils.colors.Add("skyblue", ColorUtils.GetColorFromName("#87ceeb"));
            ColorUtils.colors.Add("slateblue", ColorUtils.GetColorFromName("#6a5acd"));
            ColorUtils.colors.Add("slategray", ColorUtils.GetColorFromName("#708090"));
            ColorUtils.colors.Add("snow", ColorUtils.GetColorFromName("#fffafa"));
            ColorUtils.colors.Add("springgreen", ColorUtils.GetColorFromName("#00ff7f"));
            ColorUtils.colors.Add("steelblue", ColorUtils.GetColorFromName("#4682b4"));
            ColorUtils.colors.Add("tan", ColorUtils.GetColorFromName("#d2b48c"));
            ColorUtils.colors.Add("teal", ColorUtils.GetColorFromName("#008080"));
            ColorUtils.colors.Add("thistle", ColorUtils.GetColorFromName("#d8bfd8"));
            ColorUtils.colors.Add("tomato", ColorUtils.GetColorFromName("#ff6347"));
            ColorUtils.colors.Add("turquoise", ColorUtils.GetColorFromName("#40e0d0"));
            ColorUtils.colors.Add("violet", ColorUtils.GetColorFromName("#ee82ee"));
            ColorUtils.colors.Add("wheat", ColorUtils.GetColorFromName("#f5deb3"));
            ColorUtils.colors.Add("white", ColorUtils.GetColorFromName("#ffffff"));
            ColorUtils.colors.Add("whitesmoke", ColorUtils.GetColorFromName("#f5f5f5"));
            ColorUtils.colors.Add("yellow", ColorUtils.GetColorFromName("#ffff00"));
            ColorUtils.colors.Add("yellowgreen", ColorUtils.GetColorFromName("#9acd32"));
        }

        /// <summary>
        /// Gets the color by name.
        /// </summary>
        /// <returns>The color from name.</returns>
        /// <param name="name">Name.</param>
        public static Color GetColorFromName(string name)
        {
            // This check must come before any indexing, because the '#' test further down reads
            // name[0], which would throw on an empty string.
            if (string.IsNullOrEmpty(name))
            {
                return Colors.Black;
            }
            // Lowercasing makes the table lookup and the "rgb(" prefix test ignore case, so
            // "RGB(1,2,3)" and "Red" are both recognized.
            name = name.ToLower();
            byte a, r, g, b;
            // The table is tried before any numeric reading, so a known name always wins.
            if (colors.ContainsKey(name))
            {
                return colors[name];
            }
            //rgb(255,255,255)
            if (name.StartsWith("rgb(") && name.EndsWith(")"))
            {
                // Substring(4, Length - 5) drops the four characters "rgb(" and the closing ")".
                // "rgb(10,20,30)" has 13 characters, so the 8 characters from index 4 give
                // "10,20,30". The result is written back to name, so the later branches see this
                // stripped text. "rgb(10, 20, 30)" fails here because the part " 20" holds a
                // space, but the three-value branch below also splits on spaces and returns (255,
                // 10, 20, 30).
                name = name.Substring(4, name.Length - 5);
                // RemoveEmptyEntries drops empty parts, so "1,,2,3" yields the three parts "1",
                // "2" and "3", which then count as three values.
                var rgbExpr = name.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Each part is screened with IsHexDigit but then parsed as a decimal byte. A part
                // that passes the screen but is not a decimal number from 0 to 255 makes the
                // parse fail, and the input falls through.
                if (rgbExpr.Length == 3 && rgbExpr[0].All(Uri.IsHexDigit) && rgbExpr[1].All(Uri.IsHexDigit) && rgbExpr[2].All(Uri.IsHexDigit)
                    && byte.TryParse(rgbExpr[0], out r) && byte.TryParse(rgbExpr[1], out g) && byte.TryParse(rgbExpr[2], out b))
                {
                    // The rgb form carries no alpha, so the color is always fully opaque.
                    return Color.FromArgb(255, r, g, b);
                }
            }
            //#FFFFFF
            if (name[0] == '#')
            {
                // The '#' is optional: "#ff0000" and "ff0000" both reach the hex test as "ff0000".
                // A lone "#" becomes empty here and ends as black.
                name = name.Remove(0, 1);
            }
            var hexExprLength = name.Length;
            // Only text of exactly six or eight characters is read as hex. A six-digit
            // decimal-looking string such as "102030" is therefore taken as hex (R=16, G=32, B=48)
            // and never reaches the decimal branches. Short forms like "#fff" are not expanded:
            // they fall through and give black.
            if (hexExprLength == 6 || hexExprLength == 8)
            {
                // Text of the right length that holds a non-hex character skips to the split
                // below. For example, "10 2 3" has six characters and ends as (255, 10, 2, 3).
                if (name.All(Uri.IsHexDigit))
                {
                    if (hexExprLength == 8)
                    {
                        // Eight digits are read as AARRGGBB, with alpha first: "80ff0000" gives
                        // A=0x80=128, R=255, G=0, B=0. The IsHexDigit check above guarantees that
                        // every two-character pair parses.
                        return Color.FromArgb(byte.Parse(name.Substring(0, 2), NumberStyles.HexNumber),
                            byte.Parse(name.Substring(2, 2), NumberStyles.HexNumber),
                            byte.Parse(name.Substring(4, 2), NumberStyles.HexNumber),
                            byte.Parse(name.Substring(6, 2), NumberStyles.HexNumber));
                    }
                    if (hexExprLength == 6)
                    {
                        // Six digits are read as RRGGBB, with alpha fixed at 255.
                        return Color.FromArgb(255, byte.Parse(name.Substring(0, 2), NumberStyles.HexNumber),
                            byte.Parse(name.Substring(2, 2), NumberStyles.HexNumber),
                            byte.Parse(name.Substring(4, 2), NumberStyles.HexNumber));
                    }
                }
            }
            //255 255 255 255
            var argbValues = name.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // The four-value form is read as A, R, G, B, in that order and in decimal. Commas and
            // spaces both separate values, so "128, 255, 0, 0" gives A=128, R=255, G=0, B=0. As in
            // the rgb branch, a part such as "ff" passes the hex screen but fails the decimal
            // parse, so the input falls through.
            if (argbValues.Length == 4 && argbValues[0].All(Uri.IsHexDigit) && argbValues[1].All(Uri.IsHexDigit) && argbValues[2].All(Uri.IsHexDigit) && argbValues[3].All(Uri.IsHexDigit)
                && byte.TryParse(argbValues[0], out a) && byte.TryParse(argbValues[1], out r) && byte.TryParse(argbValues[2], out g) && byte.TryParse(argbValues[3], out b))
            {
                return Color.FromArgb(a, r, g, b);
            }
            //255 255 255
            if (argbValues.Length == 3 && argbValues[0].All(Uri.IsHexDigit) && argbValues[1].All(Uri.IsHexDigit) && argbValues[2].All(Uri.IsHexDigit)
                && byte.TryParse(argbValues[0], out r) && byte.TryParse(argbValues[1], out g) && byte.TryParse(argbValues[2], out b))
            {
                // Three values are read as R, G, B, with alpha fixed at 255.
                return Color.FromArgb(255, r, g, b);
            }
            // Any other text ends here, for example "#fff", "grey", or a list with a value above
            // 255.
            return Colors.Black;
        }
    }
}
