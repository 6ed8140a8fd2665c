/*
 * Draws a message box mockup from comma-separated text: header, body, then one button per
 * remaining entry. A rounded box holds a header band sized from a font 1.5 times larger, the body
 * below it, and a strip of ButtonHeight at the bottom divided into equal button slots.
 */
using System;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;
using static System.Math;

namespace Belrelio.Diagrams.FlowCharts {
    [StoredClass("Mockup.MessageBox")]
    public class MockupMessageBox : MockupBase {
        /// <summary>
        /// 20, capped by a quarter of each side.
        /// </summary>
        protected double CornerRadius => MathUtilities.Min(20, Size.X / 4, Size.Y / 4);

        /// <summary>
        /// A quarter of the height, kept between 20 and 100.
        /// </summary>
        protected double ButtonHeight => MathUtilities.Clamp(Size.Y / 4, 20, 100);

        protected override void DrawContent(Drawing.IDrawingContext context) {
            var font = new Drawing.Font(FontFamily, 1.5 * FontSize, IsBold, IsItalic, false, false);

            this.DrawRectangle(context, Vector2D.Empty, Size, ForeFill, CornerRadius);
            // Empty entries are dropped before padding, so "Title,,OK" makes "OK" the body and
            // gives no buttons.
            var texts = Text.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(name => name.Trim()).ToList();
            while (texts.Count < 2) {
                texts.Add("");
            }
            string header = texts[0];
            double headerHeight = context.MeasureText(header, font).Y * 1.3;
            context.DrawText(header, new Rectangle2D(Vector2D.Empty, new Vector2D(Size.X, headerHeight)),
                Drawing.VAlign.Center, Drawing.TextAlign.Center, font, TextFill, TextBackground);
            string text = texts[1];
            double textHeight = Max(0, Size.Y - headerHeight - ButtonHeight);
            DrawText(context, text, new Vector2D(0, headerHeight), new Vector2D(Size.X, textHeight));
            int buttonCount = texts.Count - 2;
            // Max with 1 avoids dividing by zero when there are no buttons; the loop then draws
            // nothing.
            double buttonDelta = Size.X / Max(buttonCount, 1);
            for (int i = 0; i < buttonCount; i++) {
                DrawButton(context, texts[2 + i], buttonDelta * i, buttonDelta);
            }
        }

        private void DrawButton(Drawing.IDrawingContext context, string text, double left, double width) {
            // Each button takes the middle 60% of its slot, its top 0.8 ButtonHeight above the
            // bottom and 0.6 ButtonHeight tall, leaving 0.2 below.
            Vector2D location = new Vector2D(left + width * 0.2, Size.Y - ButtonHeight * 0.8);
            Vector2D size = new Vector2D(width * 0.6, ButtonHeight * 0.6);
            this.DrawRectangle(context, location, size, ForeFill, MathUtilities.Min(10, size.X / 2, size.Y / 2));
            DrawText(context, text, location, size);
        }
    }
}
