using System;
using Belrelio.Core;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a base class for a flap.
    /// </summary>
    public abstract class FloorPlanFlap: FloorPlanHitch
    {
        #region AllPropertyKeys
        /// <summary>
        /// A property key for the <see cref="Kind"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(FloorPlanFlapKind.Single);

        /// <summary>
        /// A property key for the <see cref="Clearance"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey ClearancePropertyKey = new AutomatedPropertyKey(0.4);

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the kind of the flapping.
        /// Available options are: Single, Double.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals(true)]
        public FloorPlanFlapKind Kind
        {
            get
            {
                return (FloorPlanFlapKind) GetValue(KindPropertyKey);
            }
            set
            {
                SetValue(KindPropertyKey, value);
            }
        }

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
        /// Gets or sets the clearance as a value from 0 to 1 indicating the ratio between the width of the normal position
        /// of the flapping and the bypass width.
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
        /// Gets or sets the point that controls the active flap.
        /// </summary>
        public Vector2D FlapControlPoint
        {
            get
            {
                // In Double mode each side owns half the clear width, so the control point and
                // draw lengths use half.
                double l = Kind == FloorPlanFlapKind.Single ? AbsoluteWidth - 2 * Border : (AbsoluteWidth - 2 * Border) / 2;
                return GetPoint(-AbsoluteWidth / 2 + Border + l * (1 - RelativeClearance), 0);
            }
            set
            {
                double l = Kind == FloorPlanFlapKind.Single ? AbsoluteWidth - 2 * Border : (AbsoluteWidth - 2 * Border) / 2;

                // A zero-width opening would divide by zero, so the drag is ignored.
                if (l < 1e-9)
                {
                    return;
                }
                var center = Center;
                var v1 = GetPoint(1, 0) - center;
                var v = value - center;
                double dot = Vector2D.DotProduct(v1, v);

                // A point at the left edge gives clearance 1 and one at the full length gives 0;
                // with l = 100, a point 25 from the left edge gives 0.75.
                RelativeClearance = 1 - (dot + AbsoluteWidth / 2 - Border) / l;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Draws the left flap.
        /// </summary>
        /// <param name="context">
        /// Drawing context.
        /// </param>
        /// <param name="length">
        /// Length parameter.
        /// </param>
        protected abstract void DrawLeftFlap(IDrawingContext context, double length);

        /// <summary>
        /// Draws the right flap.
        /// </summary>
        /// <param name="context">
        /// Drawing context.
        /// </param>
        /// <param name="length">
        /// Length parameter.
        /// </param>
        protected abstract void DrawRightFlap(IDrawingContext context, double length);

        /// <inheritdoc />
        protected override void DrawContent(IDrawingContext context)
        {
            // Double mode draws both sides with the same length so the two flaps meet in the
            // middle.
            DrawOpeningBackground(context);

            switch (Kind)
            {
                case FloorPlanFlapKind.Single:
                    double length1 = AbsoluteWidth - 2 * Border;
                    DrawLeftFlap(context, length1);
                    break;
                case FloorPlanFlapKind.Double:
                    // left and right flaps must be the same length.
                    double length2 = (AbsoluteWidth - 2 * Border) / 2;
                    DrawLeftFlap(context, length2);
                    DrawRightFlap(context, length2);
                    break;
            }
        }

        #endregion
    }
}
