using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Pocket hitch for the floor plan.
    /// </summary>
    [StoredClass("FloorPlans.Pocket")]
    public class FloorPlanPocket : FloorPlanFlap
    {
        #region Private auxiliaty methods

        /// <summary>
        /// Draws a pocket.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        /// <param name="left">The left bound of the flap in a liniar coordinate system.</param>
        /// <param name="right">The right bound of the flap in a liniar coordinate system.</param>
        private void DrawPocket(IDrawingContext context, double left, double right)
        {
            var depth = Height / 6;
            DrawWhitePolygon(context, new Vector2D[] { GetPoint(left, depth), GetPoint(right, depth), GetPoint(right, -depth), GetPoint(left, -depth) });
        }

        #endregion Private auxiliaty methods

        #region FloorPlanFlapBase implementation

        /// <summary>
        /// Draws the left flap.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        /// <param name="length">Length of the flap.</param>
        protected override void DrawLeftFlap(IDrawingContext context, double length)
        {
            // As the clearance grows, the panel slides left into the wall beyond the inner edge,
            // while its length stays fixed.
            DrawPocket(context, -AbsoluteWidth / 2 + Border - length * RelativeClearance, -AbsoluteWidth / 2 + Border + length * (1 - RelativeClearance));
        }

        /// <summary>
        /// Draws the right flap.
        /// </summary>
        /// <param name="length">Length of the flap.</param>
        protected override void DrawRightFlap(IDrawingContext context, double length)
        {
            // This mirrors the left flap: the right panel slides right into the wall as the
            // clearance grows.
            DrawPocket(context, AbsoluteWidth / 2 - Border - length * (1 - RelativeClearance), AbsoluteWidth / 2 - Border + length * RelativeClearance);
        }

        #endregion FloorPlanFlapBase implementation
    }
}
