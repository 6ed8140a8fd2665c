/*
 * Turns a color string into a Color. It tries each accepted form in order: a built-in name, then
 * rgb(r,g,b) with decimal parts, then a six- or eight-digit hex code with or without a leading
 * '#', then three or four decimal numbers separated by commas or spaces. The static constructor
 * fills the shared name table by running each entry's hex code through the same parser, so the
 * table depends on the hex branch. Input that matches no form, including null or empty, yields
 * Color.Black rather than an error.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Belrelio.Drawing
{
    public static class ColorUtils
    {
        /// <summary>
        /// Name table keyed by lowercase names. Lookups lowercase the input first, so a key with
        /// any capital letter could never be found. It is filled once by the static constructor and
        /// only read afterwards.
        /// </summary>
        static readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        /// <summary>
        /// The pattern is not anchored, so IsMatch succeeds when the text holds at least one digit
        /// or hex letter anywhere; "1x" passes. The byte.TryParse calls that follow it are what
        /// reject such text.
        /// </summary>
        static Regex isHexDigit = new Regex(@"[abcdefABCDEF\d]+");

        /// <summary>
        /// Runs after the field initializers above, so both fields exist when GetColorFromName is
        /// called here. No hex string is a key, so each is decoded by the hex branch; "#f0f8ff"
        /// gives opaque 240, 248, 255. Dictionary.Add throws on a repeated key, and a throw here
        /// fails the type's initialization, so every name may appear only once.
        /// </summary>
        static ColorUtils()
        {
            colors.Add("aliceblue", GetColorFromName("#f0f8ff"));
            colors.Add("antiquewhite", GetColorFromName("#faebd7"));
            colors.Add("aqua", GetColorFromName("#00ffff"));
            colors.Add("aquamarine", GetColorFromName("#7fffd4"));
            colors.Add("azure", GetColorFromName("#f0ffff"));
            colors.Add("beige", GetColorFromName("#f5f5dc"));
            colors.Add("bisque", GetColorFromName("#ffe4c4"));
            colors.Add("black", GetColorFromName("#000000"));
            colors.Add("blanchedalmond", GetColorFromName("#ffebcd"));
            colors.Add("blue", GetColorFromName("#0000ff"));
            colors.Add("blueviolet", GetColorFromName("#8a2be2"));
            colors.Add("brown", GetColorFromName("#a52a2a"));
            colors.Add("burlywood", GetColorFromName("#deb887"));
            colors.Add("cadetblue", GetColorFromName("#5f9ea0"));
            colors.Add("chartreuse", GetColorFromName("#7fff00"));
            colors.Add("chocolate", GetColorFromName("#d2691e"));
            colors.Add("coral", GetColorFromName("#ff7f50"));
            colors.Add("cornflowerblue", GetColorFromName("#6495ed"));
            colors.Add("cornsilk", GetColorFromName("#fff8dc"));
            colors.Add("crimson", GetColorFromName("#dc143c"));
            // Aqua and cyan are separate keys with the same value; only the keys must be unique,
            // not the colors.
            colors.Add("cyan", GetColorFromName("#00ffff"));
            colors.Add("darkblue", GetColorFromName("#00008b"));
            colors.Add("darkcyan", GetColorFromName("#008b8b"));
            colors.Add("darkgoldenrod", GetColorFromName("#b8860b"));
            colors.Add("darkgray", GetColorFromName("#a9a9a9"));
            colors.Add("darkgreen", GetColorFromName("#006400"));
            colors.Add("darkkhaki", GetColorFromName("#bdb76b"));
            colors.Add("darkmagenta", GetColorFromName("#8b008b"));
            colors.Add("darkolivegreen", GetColorFromName("#556b2f"));
            colors.Add("darkorange", GetColorFromName("#ff8c00"));
            colors.Add("darkorchid", GetColorFromName("#9932cc"));
            colors.Add("darkred", GetColorFromName("#8b0000"));
            colors.Add("darksalmon", GetColorFromName("#e9967a"));
            colors.Add("darkseagreen", GetColorFromName("#8fbc8f"));
            colors.Add("darkslateblue", GetColorFromName("#483d8b"));
            colors.Add("darkslategray", GetColorFromName("#2f4f4f"));
            colors.Add("darkturquoise", GetColorFromName("#00ced1"));
            colors.Add("darkviolet", GetColorFromName("#9400d3"));
            colors.Add("deeppink", GetColorFromName("#ff1493"));
            colors.Add("deepskyblue", GetColorFromName("#00bfff"));
            colors.Add("dimgray", GetColorFromName("#696969"));
            colors.Add("dodgerblue", GetColorFromName("#1e90ff"));
            colors.Add("firebrick", GetColorFromName("#b22222"));
            colors.Add("floralwhite", GetColorFromName("#fffaf0"));
            colors.Add("forestgreen", GetColorFromName("#228b22"));
            colors.Add("fuchsia", GetColorFromName("#ff00ff"));
            colors.Add("gainsboro", GetColorFromName("#dcdcdc"));
            colors.Add("ghostwhite", GetColorFromName("#f8f8ff"));
            colors.Add("gold", GetColorFromName("#ffd700"));
            colors.Add("goldenrod", GetColorFromName("#daa520"));
            colors.Add("gray", GetColorFromName("#808080"));
            colors.Add("green", GetColorFromName("#008000"));
            colors.Add("greenyellow", GetColorFromName("#adff2f"));
            colors.Add("honeydew", GetColorFromName("#f0fff0"));
            colors.Add("hotpink", GetColorFromName("#ff69b4"));
            colors.Add("indianred", GetColorFromName("#cd5c5c"));
            colors.Add("indigo", GetColorFromName("#4b0082"));
            colors.Add("ivory", GetColorFromName("#fffff0"));
            colors.Add("khaki", GetColorFromName("#f0e68c"));
            colors.Add("lavender", GetColorFromName("#e6e6fa"));
            colors.Add("lavenderblush", GetColorFromName("#fff0f5"));
            colors.Add("lawngreen", GetColorFromName("#7cfc00"));
            colors.Add("lemonchiffon", GetColorFromName("#fffacd"));
            colors.Add("lightblue", GetColorFromName("#add8e6"));
            colors.Add("lightcoral", GetColorFromName("#f08080"));
            colors.Add("lightcyan", GetColorFromName("#e0ffff"));
            colors.Add("lightgoldenrodyellow", GetColorFromName("#fafad2"));
            colors.Add("lightgreen", GetColorFromName("#90ee90"));
            colors.Add("lightgray", GetColorFromName("#d3d3d3"));
            // Both spellings are keys, so either one resolves to the same gray.
            colors.Add("lightgrey", GetColorFromName("#d3d3d3"));
            colors.Add("lightpink", GetColorFromName("#ffb6c1"));
            colors.Add("lightsalmon", GetColorFromName("#ffa07a"));
            colors.Add("lightseagreen", GetColorFromName("#20b2aa"));
            colors.Add("lightskyblue", GetColorFromName("#87cefa"));
            colors.Add("lightslategray", GetColorFromName("#778899"));
            colors.Add("lightsteelblue", GetColorFromName("#b0c4de"));
            colors.Add("lightyellow", GetColorFromName("#ffffe0"));
            colors.Add("lime", GetColorFromName("#00ff00"));
            colors.Add("limegreen", GetColorFromName("#32cd32"));
            colors.Add("linen", GetColorFromName("#faf0e6"));
            colors.Add("magenta", GetColorFromName("#ff00ff"));
            colors.Add("maroon", GetColorFromName("#800000"));
            colors.Add("mediumaquamarine", GetColorFromName("#66cdaa"));
            colors.Add("mediumblue", GetColorFromName("#0000cd"));
            colors.Add("mediumorchid", GetColorFromName("#ba55d3"));
            colors.Add("mediumpurple", GetColorFromName("#9370db"));
            colors.Add("mediumseagreen", GetColorFromName("#3cb371"));
            colors.Add("mediumslateblue", GetColorFromName("#7b68ee"));
            colors.Add("mediumspringgreen", GetColorFromName("#00fa9a"));
            colors.Add("mediumturquoise", GetColorFromName("#48d1cc"));
            colors.Add("mediumvioletred", GetColorFromName("#c71585"));
            colors.Add("midnightblue", GetColorFromName("#191970"));
            colors.Add("mintcream", GetColorFromName("#f5fffa"));
            colors.Add("mistyrose", GetColorFromName("#ffe4e1"));
            colors.Add("moccasin", GetColorFromName("#ffe4b5"));
            colors.Add("navajowhite", GetColorFromName("#ffdead"));
            colors.Add("navy", GetColorFromName("#000080"));
            colors.Add("oldlace", GetColorFromName("#fdf5e6"));
            colors.Add("olive", GetColorFromName("#808000"));
            colors.Add("olivedrab", GetColorFromName("#6b8e23"));
            colors.Add("orange", GetColorFromName("#ffa500"));
            colors.Add("orangered", GetColorFromName("#ff4500"));
            colors.Add("orchid", GetColorFromName("#da70d6"));
            colors.Add("palegoldenrod", GetColorFromName("#eee8aa"));
            colors.Add("palegreen", GetColorFromName("#98fb98"));
            colors.Add("paleturquoise", GetColorFromName("#afeeee"));
            colors.Add("palevioletred", GetColorFromName("#db7093"));
            colors.Add("papayawhip", GetColorFromName("#ffefd5"));
            colors.Add("peachpuff", GetColorFromName("#ffdab9"));
            colors.Add("peru", GetColorFromName("#cd853f"));
            colors.Add("pink", GetColorFromName("#ffc0cb"));
            colors.Add("plum", GetColorFromName("#dda0dd"));
            colors.Add("powderblue", GetColorFromName("#b0e0e6"));
            colors.Add("purple", GetColorFromName("#800080"));
            colors.Add("red", GetColorFromName("#ff0000"));
            colors.Add("rosybrown", GetColorFromName("#bc8f8f"));
            colors.Add("royalblue", GetColorFromName("#4169e1"));
            colors.Add("saddlebrown", GetColorFromName("#8b4513"));
            colors.Add("salmon", GetColorFromName("#fa8072"));
            colors.Add("sandybrown", GetColorFromName("#f4a460"));
            colors.Add("seagreen", GetColorFromName("#2e8b57"));
            colors.Add("seashell", GetColorFromName("#fff5ee"));
            colors.Add("sienna", GetColorFromName("#a0522d"));
            colors.Add("silver", GetColorFromName("#c0c0c0"));
            colors.Add("skyblue", GetColorFromName("#87ceeb"));
            colors.Add("slateblue", GetColorFromName("#6a5acd"));
            colors.Add("slategray", GetColorFromName("#708090"));
            colors.Add("snow", GetColorFromName("#fffafa"));
            colors.Add("springgreen", GetColorFromName("#00ff7f"));
            colors.Add("steelblue", GetColorFromName("#4682b4"));
            colors.Add("tan", GetColorFromName("#d2b48c"));
            colors.Add("teal", GetColorFromName("#008080"));
            colors.Add("thistle", GetColorFromName("#d8bfd8"));
            colors.Add("tomato", GetColorFromName("#ff6347"));
            colors.Add("turquoise", GetColorFromName("#40e0d0"));
            colors.Add("violet", GetColorFromName("#ee82ee"));
            colors.Add("wheat", GetColorFromName("#f5deb3"));
            colors.Add("white", GetColorFromName("#ffffff"));
            colors.Add("whitesmoke", GetColorFromName("#f5f5f5"));
            colors.Add("yellow", GetColorFromName("#ffff00"));
            colors.Add("yellowgreen", GetColorFromName("#9acd32"));
        }

        /// <summary>
        /// True if the string contains any digit or hex letter. It serves only as a cheap pre-check
        /// before byte.TryParse.
        /// </summary>
        static bool IsHexDigit(string str)
        {
            return isHexDigit.IsMatch(str);
        }

        /// <summary>
        /// Returns at the first form that parses. The checks below rely on name being lowercased
        /// and, after the rgb step, possibly stripped of its wrapper.
        /// </summary>
        public static Color GetColorFromName(string name)
        {
            // Null and empty input both map to black before any string method is called on name.
            if (string.IsNullOrEmpty(name))
                return Color.Black;

            // Makes name lookup case-insensitive ("AliceBlue" finds "aliceblue"). It also lets the
            // prefix check below compare against lowercase text only.
            name = name.ToLower();
            byte a, r, g, b;
            // Named colors are checked before every numeric form.
            if (colors.ContainsKey(name))
                return colors[name];

            // "RGB(1,2,3)" also matches here, because the lowercasing above has already turned it
            // into "rgb(1,2,3)".
            if (name.StartsWith("rgb(") && name.EndsWith(")"))
            {
                // Strips "rgb(" and ")". Components are parsed as decimal bytes; a value above
                // 255 or with a hex letter fails the parse and falls through.
                name = name.Substring(4, name.Length - 5);
                // Empty entries are dropped, so "1,,2,3" still gives three parts. Parts keep their
                // spaces, such as " 20". byte.TryParse's default integer style accepts leading and
                // trailing white space, so "rgb(10, 20, 30)" parses to 10, 20, 30.
                var elements = name.Split(new []{ ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Needs exactly three parts. When this test fails, name keeps the stripped
                // contents and the later steps try them again; "rgb(1,2,3,4)" reaches the
                // four-value branch and is read as alpha 1, red 2, green 3, blue 4.
                if (elements.Length == 3 && IsHexDigit(elements[0]) && IsHexDigit(elements[1]) && IsHexDigit(elements[2])
                    && byte.TryParse(elements[0], out r) && byte.TryParse(elements[1], out g) && byte.TryParse(elements[2], out b))
                {
                    return Color.FromArgb(255, r, g, b);
                }
            }

            // The '#' is optional: "ff0000" and "#ff0000" both decode to red.
            if (name[0] == '#')
                name = name.Remove(0, 1);

            var length = name.Length;
            // Only six or eight characters are read as hex. A shorter form such as "#f00" falls
            // through to the number-list parse, gives one part there, and ends as black.
            if (length == 6 || length == 8)
            {
                // Anchored check that every character is a hex digit, so each two-character slice
                // below parses without throwing.
                if (Regex.IsMatch(name, @"\A[0-9a-fA-F]+\z"))
                {
                    // Eight digits are read alpha first, as AARRGGBB: "80ff0000" gives alpha 128,
                    // red 255, green 0, blue 0.
                    if (length == 8)
                        return Color.FromArgb(byte.Parse(name.Substring(0, 2), NumberStyles.HexNumber), 
                                              byte.Parse(name.Substring(2, 2), NumberStyles.HexNumber), 
                                              byte.Parse(name.Substring(4, 2), NumberStyles.HexNumber), 
                                              byte.Parse(name.Substring(6, 2), NumberStyles.HexNumber));
                    // Six digits are RRGGBB, with alpha fixed at 255.
                    if (length == 6)
                        return Color.FromArgb(255, 
                                              byte.Parse(name.Substring(0, 2), NumberStyles.HexNumber), 
                                              byte.Parse(name.Substring(2, 2), NumberStyles.HexNumber), 
                                              byte.Parse(name.Substring(4, 2), NumberStyles.HexNumber));
                }
            }

            // Decimal numbers separated by commas, spaces or both, with empty pieces dropped, so
            // "255, 0, 0" and "255 0 0" both give three parts.
            var elems = name.Split(new []{ ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Four values are read alpha first, in the same order as eight-digit hex: "128 255 0
            // 0" is red with alpha 128. A value outside 0 to 255 fails its TryParse, and the
            // branch is skipped.
            if (elems.Length == 4 && IsHexDigit(elems[0]) && IsHexDigit(elems[1]) && IsHexDigit(elems[2]) && IsHexDigit(elems[3])
                && byte.TryParse(elems[0], out a) && byte.TryParse(elems[1], out r) && byte.TryParse(elems[2], out g) && byte.TryParse(elems[3], out b))
                return Color.FromArgb(a, r, g, b);
            // Three values give an opaque color.
            if (elems.Length == 3 && IsHexDigit(elems[0]) && IsHexDigit(elems[1]) && IsHexDigit(elems[2])
                && byte.TryParse(elems[0], out r) && byte.TryParse(elems[1], out g) && byte.TryParse(elems[2], out b))
                return Color.FromArgb(255, r, g, b);
            // Text that no form accepted, such as an unknown name, comes back as black instead of
            // signalling an error.
            return Color.Black;
        }
    }
}
