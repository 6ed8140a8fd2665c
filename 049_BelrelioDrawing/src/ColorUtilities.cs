/*
 * Turns color text into Color values and always returns a color: Black for empty or unreadable
 * input. GetColorFromName tries the forms in this order: a named color from the lookup table, then
 * "rgb(r,g,b)", then 3, 6 or 8 hex digits, then a list of three or four decimal numbers. The
 * static constructor fills the table by calling GetColorFromName on hex strings. Those calls never
 * need the table itself, because a "#..." string misses the lookup and goes to the hex branch.
 * IsHexDigit is only a rough pre-filter in front of byte.TryParse in the two decimal branches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
namespace Belrelio.Drawing;
public static class ColorUtilities
{
    /// <summary>
    /// Maps lowercase color names to their colors. The dictionary uses the default case-sensitive
    /// comparer, and GetColorFromName lowercases its input before the lookup, so every key must be
    /// added in lowercase or it can never be found.
    /// </summary>
    private static readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
    /// <summary>
    /// Инициализирует статический класс <see cref="ColorUtilities"/>.
    /// </summary>
    static ColorUtilities()
    {
        // Dictionary.Add throws on a duplicate key, and here that exception would make the type
        // initializer fail, so a name may appear only once. Two different names may share one
        // value, as aqua and cyan do.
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
        // Both spellings are kept as separate keys so that either one resolves to the same gray.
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
    /// Converts a string representation of a color to the corresponding color object.
    /// </summary>
    /// <param name="name">Name of the color.</param>
    /// <returns></returns>
    public static Color GetColorFromName(string name)
    {
        // Null and empty input give Black, the same result as any text that no later branch can
        // read. A returned Black therefore does not show whether parsing succeeded.
        if (string.IsNullOrEmpty(name))
        {
            return Color.Black;
        }
        // Lowercasing makes the name lookup, the "rgb(" prefix test and the hex check all
        // case-insensitive, so "Red", "RGB(1,2,3)" and "#FFF" all work.
        name = name.ToLower();
        byte a, r, g, b;
        // Named colors win before any parsing is tried.
        if (colors.ContainsKey(name))
        {
            return colors[name];
        }
        
        // For "rgb(255, 128, 0)" the inner text "255, 128, 0" splits into "255", " 128" and " 0".
        // byte.TryParse accepts the surrounding spaces, so the result is the opaque color
        // (255,128,0). On failure, name keeps only the inner text and goes on to the later
        // branches. For example, "rgb(1 2 3)" has no commas and fails here, but the space split
        // further down still reads it as (1,2,3).
        if (name.StartsWith("rgb(") && name.EndsWith(")"))
        {
            name = name.Substring(4, name.Length - 5);
            string[] rgb = name.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // The parts are parsed as decimal bytes, so a part above 255 or containing a hex
            // letter fails the parse and falls through.
            if (rgb.Length == 3 &&
                IsHexDigit(rgb[0]) &&
                IsHexDigit(rgb[1]) &&
                IsHexDigit(rgb[2]) &&
                byte.TryParse(rgb[0], out r) &&
                byte.TryParse(rgb[1], out g) &&
                byte.TryParse(rgb[2], out b))
            {
                return Color.FromArgb(255, r, g, b);
            }
        }
        // TrimStart removes every leading '#', so "##fff" is read the same as "fff". Text without
        // a '#' is also tried as hex.
        name = name.TrimStart('#');
        // The hex branch runs only for lengths 3, 6 and 8. Any other length skips straight to the
        // decimal split. A bare "255" has length 3 and is all hex, so it becomes (0x22,0x55,0x55)
        // rather than a decimal value.
        switch (name.Length)
        {
            case 8:
            case 6:
            case 3:
                // The pattern is anchored at both ends, so the whole string must be hex digits. A
                // length-8 text such as "10,20,30" fails here and drops to the decimal split.
                if (Regex.IsMatch(name, @"\A[0-9a-fA-F]+\z"))
                {
                    // Eight digits are read as alpha first, then red, green and blue. For example,
                    // "80ff0000" gives alpha 0x80 with red 0xff.
                    if (name.Length == 8)
                    {
                        return Color.FromArgb(byte.Parse(name.Substring(0, 2), System.Globalization.NumberStyles.HexNumber), byte.Parse(name.Substring(2, 2), System.Globalization.NumberStyles.HexNumber), byte.Parse(name.Substring(4, 2), System.Globalization.NumberStyles.HexNumber), byte.Parse(name.Substring(6, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                    if (name.Length == 6)
                    {
                        // Six digits are read as RGB with alpha fixed at 255.
                        return Color.FromArgb(255, byte.Parse(name.Substring(0, 2), System.Globalization.NumberStyles.HexNumber), byte.Parse(name.Substring(2, 2), System.Globalization.NumberStyles.HexNumber), byte.Parse(name.Substring(4, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                    // For three digits each one is repeated to fill its channel, so "#f80"
                    // gives 0xFF, 0x88, 0x00.
                    if (name.Length == 3)
                    {
                        return Color.FromArgb(255, byte.Parse(name.Substring(0, 1) + name.Substring(0, 1), System.Globalization.NumberStyles.HexNumber), byte.Parse(name.Substring(1, 1) + name.Substring(1, 1), System.Globalization.NumberStyles.HexNumber), byte.Parse(name.Substring(2, 1) + name.Substring(2, 1), System.Globalization.NumberStyles.HexNumber));
                    }
                }
                // Hex-looking lengths that are not all hex end up here and continue to the decimal
                // forms.
                break;
        }
        // Splitting on both commas and spaces, with empty parts removed, lets "10,20,30", "10, 20,
        // 30" and "10 20 30" all yield three parts.
        string[] rgba = name.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // With four numbers the first one is alpha. For example, "128,255,0,0" gives red at alpha
        // 128.
        if (rgba.Length == 4
            && IsHexDigit(rgba[0])
            && IsHexDigit(rgba[1])
            && IsHexDigit(rgba[2])
            && IsHexDigit(rgba[3])
            && byte.TryParse(rgba[0], out a)
            && byte.TryParse(rgba[1], out r)
            && byte.TryParse(rgba[2], out g)
            && byte.TryParse(rgba[3], out b))
        {
            return Color.FromArgb(a, r, g, b);
        }
        // With three numbers the color is opaque.
        if (rgba.Length == 3
            && IsHexDigit(rgba[0])
            && IsHexDigit(rgba[1])
            && IsHexDigit(rgba[2])
            && byte.TryParse(rgba[0], out r)
            && byte.TryParse(rgba[1], out g)
            && byte.TryParse(rgba[2], out b))
        {
            return Color.FromArgb(255, r, g, b);
        }
        // This is reached by unsupported lengths, values out of byte range such as "300,0,0", and
        // any other text.
        return Color.Black;
    }
    /// <summary>
    /// The pattern is not anchored, so IsHexDigit is true whenever the string contains at least one
    /// digit or letter a–f anywhere, as in " 12" or "x1". byte.TryParse is what actually decides
    /// validity.
    /// </summary>
    private static Regex isHexDigit = new Regex("[abcdefABCDEF\\d]+");
    private static bool IsHexDigit(string str)
    {
        return isHexDigit.IsMatch(str);
    }
}
