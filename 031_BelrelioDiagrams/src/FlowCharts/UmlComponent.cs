/*
 * Component box: a main rectangle with two small tabs that reach past its left edge by 20% of the
 * width, centred at one quarter and three quarters of the height.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Component.
    /// </summary>
    [StoredClass("Uml.Component")]
    public class UmlComponent : TextBlockBase
    {
        protected double RelativeCalloutWidth => 0.40;
        protected double RelativeCalloutHeight => 0.25;

        /// <summary>
        /// The left text margin clears the tab overhang plus 4; e.g. a width of 100 gives 24.
        /// </summary>
        public override Margins DefaultTextMargins => new(Size.X*RelativeCalloutWidth/2 + 4, 4, 4, 4);

        public override Rectangle2D GetBoundingBox()
        {
            // Moves the logical bounds left by the overhang, rotated with the shape, and widens
            // them by the same amount before taking the axis-aligned box, so the tabs are
            // included.
            return new LogicalBounds(Location - Size.MultiplyComponents(RelativeCalloutWidth / 2, 0).
                Rotate(GeometryUtilities.ConvertToRadians(Rotation)), Size + 
                                     Size.MultiplyComponents(RelativeCalloutWidth/2,0), Rotation).GetBoundingBox();
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size,0);
            // Each tab is 40% of the width by 25% of the height and spans the left edge, from -20%
            // to +20% of the width.
            this.DrawRectangle(context, Size.MultiplyComponents(-RelativeCalloutWidth/2, 
                0.25 - RelativeCalloutHeight/2), 
                Size.MultiplyComponents(RelativeCalloutWidth,RelativeCalloutHeight),0);
            this.DrawRectangle(context, Size.MultiplyComponents(-RelativeCalloutWidth/2,
                0.75 - RelativeCalloutHeight/2), 
                Size.MultiplyComponents(RelativeCalloutWidth,RelativeCalloutHeight),0);
        }
    }
}
