/*
 * Draws an ER attribute as an ellipse filling its size. A weak attribute also gets a second, inner
 * ellipse.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("ER.Attribute")]
    public class ErAttribute : ErBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawEllipse(this, context, Vector2D.Empty, Size);
            if (IsWeak)
            {
                // The inner ellipse is inset by Clearance on every side, so its size shrinks by
                // twice Clearance in each direction.
                var clearanceVector = new Vector2D(Clearance, Clearance);
                DrawingExtensions.DrawEllipse(this, context, clearanceVector, Size - 2*clearanceVector);
            }
        }
    }
}
