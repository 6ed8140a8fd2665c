/*
 * Draws an ER entity as a rectangle with CornerRadius 5; a weak entity adds a second rounded
 * rectangle inset by Clearance, so it is smaller by twice Clearance in each dimension.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.ER
{
    [Serialization.StoredClass("ER.Entity")]
    public class ErEntity : ErBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, CornerRadius);

            if (IsWeak)
            {
                Vector2D clearanceVector = new Vector2D(Clearance, Clearance);

                this.DrawRectangle(context, clearanceVector, Size - 2.0 * clearanceVector, CornerRadius);
            }
        }
    }
}
