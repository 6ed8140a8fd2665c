/*
 * Draws the UML package figure as a body rectangle over Size with a tab above its top-left corner,
 * at negative Y and so outside the 0..Size box. Both fills are drawn before either outline, so the
 * body fill cannot cover the tab's outline.
 */
using System;
using System.Linq;
using Belrelio.Diagrams.Drawing;
using Belrelio.Diagrams.Models;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Фигура "Пакет" языка UML.
    /// </summary>
    [StoredClass("Uml.Package")]
    public class UmlPackage : TextBlockBase
    {
        /// <summary>
        /// The tab is one fifth of the width wide and one fifth of the height tall, capped at 20;
        /// for Size (100, 200) it is 20 by 20.
        /// </summary>
        protected double CapWidth => Size.X/5;
        protected double CapHeight => Math.Min(Size.Y/5, MaxCapHeight);
        protected double MaxCapHeight => 20;

        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawRectangle(Vector2D.Empty, Size, 0, Fill, Pen.Transparent);
            context.DrawRectangle(new Vector2D(0, -CapHeight), new Vector2D(CapWidth, CapHeight), 0, Fill, Pen.Transparent);
            this.DrawClosedPolyLine(context, new[] {Vector2D.Empty, Size.MultiplyComponents(1, 0), Size, Size.MultiplyComponents(0, 1)});
            this.DrawClosedPolyLine(context, new[] {Vector2D.Empty, new Vector2D(0, -CapHeight), new Vector2D(CapWidth, -CapHeight), new Vector2D(CapWidth, 0)});
        }
    }
}
