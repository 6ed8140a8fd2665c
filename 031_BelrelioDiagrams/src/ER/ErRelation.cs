/*
 * Draws an ER relationship as a diamond through the midpoints of the bounds' edges; a weak
 * relationship adds a nested diamond whose vertices are pulled inward by distances scaled from
 * Clearance.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.ER
{
    [Serialization.StoredClass("ER.Relation")]
    public class ErRelation : ErBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            Vector2D[] vertices = new Vector2D[] {
                new Vector2D(0, Size.Y / 2),
                new Vector2D(Size.X / 2, Size.Y),
                new Vector2D(Size.X, Size.Y / 2),
                new Vector2D(Size.X / 2, 0)
            };
            this.DrawPolygon(context, vertices);

            if (IsWeak)
            {
                double vertDistance = 0, horzDistance = 0;

                // Zero-area sizes skip the division and leave both insets at 0, so the nested
                // diamond then coincides with the outer one.
                if (Size.X * Size.Y > 1.0e-9)
                {
                    double diagonalLength = Size.Length / 2;
                    // With Size (80,60), diagonalLength = 50 and Clearance = 3, so vertDistance =
                    // 4.8 and horzDistance = 3.6.
                    vertDistance = Clearance * Size.X / diagonalLength;
                    horzDistance = Clearance * Size.Y / diagonalLength;
                }

                Vector2D[] nestedVertices = new Vector2D[] {
                    new Vector2D(vertDistance, Size.Y / 2),
                    new Vector2D(Size.X / 2, Size.Y - horzDistance),
                    new Vector2D(Size.X - vertDistance, Size.Y / 2),
                    new Vector2D(Size.X / 2, horzDistance)
                };
                this.DrawPolygon(context, nestedVertices);
            }
        }
    }
}
