/*
 * Translates the drawing's vertical and text alignment values into Avalonia's vertical, horizontal
 * and text alignments. Each of the three methods uses one switch that maps the two edge values
 * directly and centres everything else.
 */
using Avalonia.Layout;
using Avalonia.Media;

namespace Belrelio.Drawing.Xaml
{
    /// <summary>
    /// Maps the drawing's text alignments onto Avalonia's.
    /// </summary>
    public static class XamlUtilities
    {
        public static VerticalAlignment ConvertToVerticalAlignment(VAlign vAlign)
        {
            switch (vAlign)
            {
                case VAlign.Top: return VerticalAlignment.Top;
                case VAlign.Bottom: return VerticalAlignment.Bottom;
                // Every value but Top and Bottom lands here, Center included, so an unrecognized
                // alignment centres instead of throwing.
                default: return VerticalAlignment.Center;
            }
        }

        public static HorizontalAlignment ConvertToHorizontalAlignment(TextAlign textAlign)
        {
            switch (textAlign)
            {
                case TextAlign.Left: return HorizontalAlignment.Left;
                case TextAlign.Right: return HorizontalAlignment.Right;
                // The same rule as the vertical map: only Left and Right pass through, and any
                // other value centres.
                default: return HorizontalAlignment.Center;
            }
        }

        public static TextAlignment ConvertToTextAlignment(TextAlign textAlign)
        {
            switch (textAlign)
            {
                case TextAlign.Left: return TextAlignment.Left;
                case TextAlign.Right: return TextAlignment.Right;
                default: return TextAlignment.Center;
            }
        }
    }
}
