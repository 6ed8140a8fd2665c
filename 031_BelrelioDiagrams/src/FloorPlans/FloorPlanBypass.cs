using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a bypass.
    /// </summary>
    [StoredClass("FloorPlans.Bypass")]
    public class FloorPlanBypass: FloorPlanHitch
    {
        #region AllPropertyKeys
        /// <summary>
        /// A property key for the <see cref="Clearance"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey ClearancePropertyKey = new AutomatedPropertyKey(0.5);

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the clearance for the flap.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals(true)]
        public double Clearance
        {
            get
            {
                return (double) GetValue(ClearancePropertyKey);
            }
            set
            {
                SetValue(ClearancePropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the clearance as a value from 0 to 1 indicating the ratio between the one-sided bypass
        /// width and the full available width of the opening.
        /// </summary>
        public double RelativeClearance
        {
            get
            {
                return MathUtilities.Clamp(Clearance, 0, 1);
            }
            set
            {
                Clearance = MathUtilities.Clamp(value, 0, 1);
            }
        }

        /// <summary>
        /// Gets the thickness of a flap.
        /// </summary>
        protected virtual double Side
        {
            get
            {
                // Clamp with these arguments gives 6 limited to a quarter to a third of the
                // height; a height of 30 gives 7.5.
                return MathUtilities.Clamp(6, Height/4, Height/3);
            }
        }

        /// <summary>
        /// Gets a length of the normal closed flap.
        /// </summary>
        protected double FlapLength => (AbsoluteWidth - 2 * Border) * 0.55;

        /// <summary>
        /// Gets a length of the bypass side of the flap.
        /// </summary>
        protected double BypassLength => RelativeClearance * (AbsoluteWidth - 2 * Border - FlapLength);

        /// <summary>
        /// Gets or sets the point in bypass part of the hitch that is intend to control the clearance.
        /// </summary>
        public Vector2D BypassControlPoint
        {
            get
            {
                return GetPoint(-AbsoluteWidth / 2 + Border + BypassLength + FlapLength, -Side / 2);
            }
            set
            {
                // With no travel left beyond the panel the ratio would divide by zero, so the drag
                // is ignored.
                double l = AbsoluteWidth - 2 * Border - FlapLength;
                if (l < 1e-9)
                {
                    return;
                }

                var center = Center;
                var v1 = GetPoint(1, 0) - center;
                var v = value - center;
                // Moves the projected drag from the centre to the clear opening's left edge and
                // subtracts the panel, leaving the travel; the setter clamps the ratio.
                double dot = Vector2D.DotProduct(v, v1) - FlapLength + AbsoluteWidth / 2 - Border;

                RelativeClearance = dot/l;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Draws the flap.
        /// </summary>
        /// <param name="context">Drawing context.</param>
        /// <param name="left">Left side.</param>
        /// <param name="right">Right side.</param>
        /// <param name="sign">Sign.</param>
        protected virtual void DrawFlap(IDrawingContext context, double left, double right, int sign)
        {
            DrawWhitePolygon(context, new[] {GetPoint(left, 0), GetPoint(right, 0), GetPoint(right, sign * Side),
                GetPoint(left, sign * Side)}, null);
        }

        /// <inheritdoc />
        protected override void DrawContent(IDrawingContext context)
        {
            DrawOpeningBackground(context);

            double l = -AbsoluteWidth/2 + Border;
            // The fixed panel sits on one side of the centre line at the left edge, the sliding
            // one on the other side, shifted by BypassLength.
            DrawFlap(context, l, l + FlapLength, 1);
            DrawFlap(context, l + BypassLength, l + BypassLength + FlapLength, - 1);
        }

        #endregion
    }
}
