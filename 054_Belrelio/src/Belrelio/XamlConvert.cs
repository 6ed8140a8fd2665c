/*
 * Extension methods that copy components one-for-one between the library's vector, rectangle and
 * color types and Avalonia's `Point`, `Size`, `Rect` and `Color`.
 */
using Avalonia;
using Avalonia.Data.Converters;
using Avalonia.Media;

namespace Belrelio
{
    public static class XamlConvert
    {
        public static Vector2D AsVector2D(this Point point) => new Vector2D(point.X, point.Y);
        public static Vector2D AsVector2D(this Size size) => new Vector2D(size.Width, size.Height);

        public static Point AsPoint(this Vector2D vector) => new Point(vector.X, vector.Y);
        /// <summary>
        /// `AsSize` passes X and Y straight through; Avalonia's `Size` does not accept negative
        /// components.
        /// </summary>
        public static Size AsSize(this Vector2D vector) => new Size(vector.X, vector.Y);

        /// <summary>
        /// Channel order is preserved in both directions, so A, R, G and B round-trip unchanged.
        /// </summary>
        public static Avalonia.Media.Color AsXamlColor(this Color color) => global::Avalonia.Media.Color.FromArgb(color.A, color.R, color.G, color.B);

        public static Color FromXamlColor(this Avalonia.Media.Color color) => Color.FromArgb(color.A, color.R, color.G, color.B);

        public static Rectangle2D AsRectangle2D(this Rect rect) => new Rectangle2D(rect.X, rect.Y,rect.Width, rect.Height);
        public static Rect AsRect(this Rectangle2D rect) => new Avalonia.Rect(rect.X, rect.Y, rect.Width, rect.Height);
    }
}
