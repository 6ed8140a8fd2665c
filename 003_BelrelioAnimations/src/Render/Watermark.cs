/*
 * Draws a text label on a translucent rounded backing in the bottom-right corner of a width by
 * height area, using the smaller font when the width is 100 or less. Example: width 400, height
 * 300 and text measuring 180 by 14 give a 190 by 24 backing at (205, 271) and text at (210, 276).
 * The text therefore sits one padding inside the backing, which sits one padding from the corner.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations.Render
{
    public static class Watermark
    {
        public static readonly string Text = "created with Belrelio Animator";
        public static readonly string Link = "https://belrelio.com/";


        static readonly Font normalFont = new Font("Arial", 12, false, false);
        static readonly Font smallFont = new Font("Arial", 7, false, false);

        /// <summary>
        /// Black with alpha 192 of 255.
        /// </summary>
        static readonly FillPattern textBackFill = new SolidFill(Color.FromArgb(192, 0, 0, 0));
        static readonly FillPattern textFill = FillPattern.Yellow;

        public static void DrawWatermark(IDrawingContext context, double width, double height)
        {
            var useSmall = width <= 100.0;
            var font = useSmall ? smallFont : normalFont;
            var textSize = context.MeasureText(Text, font);
            var padding = new Vector2D(5, 5);
            var pos = new Vector2D(width, height) - textSize - 2*padding;
            var backSize = textSize + padding*2;
            var backPos = new Vector2D(width, height) - backSize - padding;

            var borderRadius = 5;
            context.DrawRectangle(backPos, backSize, borderRadius, textBackFill, null);
            context.DrawText(Text, pos, TextAlign.Left, font, textFill);
        }
    }
}
