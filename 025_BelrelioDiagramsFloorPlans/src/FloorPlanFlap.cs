using Belrelio.Drawing;
using System;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Division of a wall that can open at a time.
    /// </summary>
    public abstract class FloorPlanFlap : FloorPlanHitch
    {
        #region Protected members

        /// <summary>
        /// Draws the left flap.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        /// <param name="length">Length of the flap.</param>
        protected abstract void DrawLeftFlap(IDrawingContext context, double length);

        /// <summary>
        /// Draws the right flap.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        /// <param name="length">Length of the flap.</param>
        protected abstract void DrawRightFlap(IDrawingContext context, double length);

        #endregion Protected members

        #region Dependency properties

        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="Kind"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(FloorPlanFlapKind.Single);

        #endregion Dependency properties

        #region Public properties

        /// <summary>
        /// Gets or sets the kind of the hitch.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals(true)]
        public FloorPlanFlapKind Kind { get { return (FloorPlanFlapKind)GetValue(KindPropertyKey); } set { SetValue(KindPropertyKey, value); } }

        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="Clearance"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey ClearancePropertyKey = new AutomatedPropertyKey(0.4);

        /// <summary>
        /// Gets or sets the clearance of the hitch.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals(true)]
        public double Clearance { get { return (double)GetValue(ClearancePropertyKey); } set { SetValue(ClearancePropertyKey, value); } }

        /// <summary>
        /// Gets or sets the clearance of the hitch relative to the width of the opening.
        /// </summary>
        public double RelativeClearance { get { return MathUtilities.Clamp(Clearance, 0, 1); } set { Clearance = MathUtilities.Clamp(value, 0, 1); } }

        /// <summary>
        /// Gets the flap control point.
        /// </summary>
        public Vector2D FlapControlPoint
        {
            // With Double, each flap gets half the inner width, so clearance is measured against
            // half the span; e.g. width 100, border 5 gives 90 for Single and 45 for Double.
            get
            {
                var length = Kind == FloorPlanFlapKind.Single ? AbsoluteWidth - 2 * Border : (AbsoluteWidth - 2 * Border) / 2;
                // A relative clearance of 0 puts the point at the far end of the flap (left +
                // length), and 1 puts it at the left inner edge.
                return GetPoint(-AbsoluteWidth / 2 + Border + length * (1 - RelativeClearance), 0);
            }
            set
            {
                // The setter reverses the getter: it projects the dragged point onto the local x
                // axis and solves for the clearance.
                var length = Kind == FloorPlanFlapKind.Single ? AbsoluteWidth - 2 * Border : (AbsoluteWidth - 2 * Border) / 2;
                // A flap with no inner length would divide by zero, so the drag is ignored.
                if (length < 0.000000001)
                    return;
                var center = Center;
                Vector2D directionX = GetPoint(1, 0) - center;
                Vector2D vec = value - center;
                // The dot product with the unit step along local x gives the signed x offset of
                // the point from the center.
                var x = directionX * vec;
                // The RelativeClearance setter clamps the result to 0..1, so a drag past either
                // end stops at a limit.
                RelativeClearance = 1 - (x + AbsoluteWidth / 2 - Border) / length;
            }
        }

        #endregion Public properties

        #region IDrawingObject implementation

        /// <summary>
        /// Draws the content of the object.
        /// </summary>
        /// <param name="context">Context in which to draw.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The opening background goes down first so that the flaps are drawn over it.
            DrawOpeningBackground(context);

            // Only Single and Double are handled, so any other kind draws just the background.
            switch (Kind)
            {
                case FloorPlanFlapKind.Single:
                    {
                        var width = AbsoluteWidth - 2 * Border;
                        DrawLeftFlap(context, width);
                        break;
                    }

                case FloorPlanFlapKind.Double:
                    {
                        var width = (AbsoluteWidth - 2 * Border) / 2;
                        DrawLeftFlap(context, width);
                        DrawRightFlap(context, width);
                        break;
                    }
            }
        }

        #endregion IDrawingObject implementation
    }

}
