// Stand-in for Android's android.graphics.Color (Mono.Android's Android.Graphics.Color struct): called members only.
using System;
using System.Globalization;

namespace Android.Graphics
{
    /// <summary>
    /// An ARGB colour. Android passes colours as packed ints; this struct holds the packed value.
    /// </summary>
    public struct Color
    {
        private readonly uint argb;

        public Color(int argb)
        {
            this.argb = unchecked((uint)argb);
        }

        public Color(int r, int g, int b, int a)
        {
            this.argb = ((uint)(a & 0xFF) << 24) | ((uint)(r & 0xFF) << 16) | ((uint)(g & 0xFF) << 8) | (uint)(b & 0xFF);
        }

        public int ToArgb()
        {
            return unchecked((int)argb);
        }

        /// <summary>
        /// Parses "#RRGGBB" or "#AARRGGBB" (Android also knows a few colour names); anything else
        /// throws, as Android's parseColor does.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#"))
            {
                uint value;
                string hex = colorString.Substring(1);
                if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    return new Color(unchecked((int)(hex.Length == 6 ? value | 0xFF000000 : value)));
                }
            }
            else if (colorString != null)
            {
                // Only black, white, red, green, blue and gray or grey are known here, while
                // Android's parseColor also accepts other names such as cyan, magenta, yellow and
                // lightgray; in this stub those throw.
                switch (colorString.ToLowerInvariant())
                {
                    case "black": return Black;
                    case "white": return White;
                    case "red": return Red;
                    case "green": return new Color(unchecked((int)0xFF00FF00));
                    case "blue": return Blue;
                    case "gray": case "grey": return new Color(unchecked((int)0xFF888888));
                }
            }

            throw new ArgumentException("Unknown color");
        }

        private static Color Of(uint argb)
        {
            return new Color(unchecked((int)argb));
        }

        public static Color Transparent { get { return Of(0x00000000); } }
        public static Color Black { get { return Of(0xFF000000); } }
        public static Color White { get { return Of(0xFFFFFFFF); } }
        public static Color Red { get { return Of(0xFFFF0000); } }
        public static Color Green { get { return Of(0xFF008000); } }
        public static Color Blue { get { return Of(0xFF0000FF); } }
        public static Color LightGray { get { return Of(0xFFD3D3D3); } }
        public static Color LightBlue { get { return Of(0xFFADD8E6); } }
        public static Color AliceBlue { get { return Of(0xFFF0F8FF); } }
        public static Color Violet { get { return Of(0xFFEE82EE); } }
    }
}
