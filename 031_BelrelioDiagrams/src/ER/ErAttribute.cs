/*
 * Draws an ER attribute as an ellipse filling Size; when IsWeak is set, a second ellipse is inset
 * by Clearance on every side, so 100×60 gives an inner 94×54 ellipse at (3,3).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.ER
{
    [Serialization.StoredClass("ER.Attribute")]
    public class ErAttribute : ErBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawEllipse(context, Vector2D.Empty, Size);

            if (IsWeak)
            {
                Vector2D clearanceVector = new Vector2D(Clearance, Clearance);

                this.DrawEllipse(context, clearanceVector, Size - 2.0 * clearanceVector);
            }
        }
    }
}
