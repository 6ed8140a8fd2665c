using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents the base class for an SDL procedure in a flow chart.
    /// </summary>
    public class SdlProcedureBase : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the SDL procedure.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The frame has two inner verticals at 1/6 and 5/6 of the width. For a width of 120,
            // they are at x = 20 and x = 100.
            this.DrawRectangle(context, Vector2D.Empty, Size);
            this.DrawLine(context, Size.MultiplyComponents(1.0 / 6.0, 0.0), Size.MultiplyComponents(1.0 / 6.0, 1.0));
            this.DrawLine(context, Size.MultiplyComponents(5.0 / 6.0, 0.0), Size.MultiplyComponents(5.0 / 6.0, 1.0));
        }

        /// <summary>
        /// Gets a Vector2D representing the point coordinates based on the specified parameters.
        /// </summary>
        /// <param name="isLeft">Indicates whether the point is on the left side or not.</param>
        /// <param name="isTop">Indicates whether the point is on the top side or not.</param>
        /// <returns>A Vector2D representing the point coordinates.</returns>
        protected Vector2D GetPoint(bool isLeft, bool isTop)
        {
            // This returns where an inner vertical meets the top or bottom edge. isLeft chooses
            // 1/6 or 5/6 of the width; isTop chooses y = 0 or the full height.
            return Size.MultiplyComponents(isLeft ? 1.0 / 6.0 : 5.0 / 6.0, isTop ? 0.0 : 1.0);
        }

        /// <summary>
        /// Gets a point on the SDL procedure base.
        /// </summary>
        /// <param name="isLeft">Indicates whether the point is on the left side.</param>
        /// <param name="isTop">Indicates whether the point is on the top side.</param>
        /// <returns>The point on the SDL procedure base.</returns>
        protected Vector2D GetPoint2(bool isLeft, bool isTop)
        {
            // This returns an outer corner of the frame. It is used with GetPoint so subclasses
            // can draw diagonals from an inner vertical to a corner.
            return Size.MultiplyComponents(isLeft ? 0.0 : 1.0, isTop ? 0.0 : 1.0);
        }
    }
}
