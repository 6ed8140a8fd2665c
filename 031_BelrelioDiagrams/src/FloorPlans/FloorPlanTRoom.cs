/*
 * Defines a T-shaped room: the full-width band along y = 0 stays whole, while two rectangular
 * notches are cut from the corners at y = Size.Y, leaving a stem between them. Four stored
 * fractions set each notch's width and height. The relative properties clamp them before GetVertex
 * builds the eight-vertex outline that FloorPlanRoomBase turns into walls, drawing and ports.
 */
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.TRoom")]
    public class FloorPlanTRoom : FloorPlanRoomBase
    {
        public readonly static AutomatedPropertyKey DisplacementXLeftPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double DisplacementXLeft
        {
            get { return GetValue<double>(DisplacementXLeftPropertyKey); }
            set { SetValue(DisplacementXLeftPropertyKey, value); }
        }

        /// <summary>
        /// Reads clamp to [0, 1] on their own, but writes are limited to 1 minus the right
        /// fraction, so the two notches together never exceed the width and the stem keeps a
        /// non-negative width. For example, with the right at 0.4, a value of 0.8 is stored as 0.6.
        /// </summary>
        public double RelativeDisplacementXLeft
        {
            get { return MathUtilities.Clamp(DisplacementXLeft, 0, 1); }
            set { DisplacementXLeft = MathUtilities.Clamp(value, 0, 1 - RelativeDisplacementXRight); }
        }

        public readonly static AutomatedPropertyKey DisplacementYLeftPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double DisplacementYLeft
        {
            get { return GetValue<double>(DisplacementYLeftPropertyKey); }
            set { SetValue(DisplacementYLeftPropertyKey, value); }
        }

        public double RelativeDisplacementYLeft
        {
            get { return MathUtilities.Clamp(DisplacementYLeft, 0, 1); }
            set { DisplacementYLeft = MathUtilities.Clamp(value, 0, 1); }
        }

        public readonly static AutomatedPropertyKey DisplacementXRightPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double DisplacementXRight
        {
            get { return GetValue<double>(DisplacementXRightPropertyKey); }
            set { SetValue(DisplacementXRightPropertyKey, value); }
        }

        public double RelativeDisplacementXRight
        {
            get { return MathUtilities.Clamp(DisplacementXRight, 0, 1); }
            // Mirrors the left setter: with the left at 0.7, any value above 0.3 is stored as 0.3.
            // Only these two setters couple the fractions, and DisplacementXLeft and
            // DisplacementXRight can be written directly without that limit.
            set { DisplacementXRight = MathUtilities.Clamp(value, 0, 1 - RelativeDisplacementXLeft); }
        }

        public readonly static AutomatedPropertyKey DisplacementYRightPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double DisplacementYRight
        {
            get { return GetValue<double>(DisplacementYRightPropertyKey); }
            set { SetValue(DisplacementYRightPropertyKey, value); }
        }

        public double RelativeDisplacementYRight
        {
            get { return MathUtilities.Clamp(DisplacementYRight, 0, 1); }
            set { DisplacementYRight = MathUtilities.Clamp(value, 0, 1); }
        }

        /// <summary>
        /// A quarter of the shorter side, tighter than the base's half and the L room's third, e.g.
        /// an 80 by 60 room caps walls at 15.
        /// </summary>
        protected override double MaxThickness => Math.Min(Size.X, Size.Y) / 4;

        /// <summary>
        /// With Size 100 by 100 and all fractions 0.4: (0,0), (0,60), (40,60), (40,100), (60,100),
        /// (60,60), (100,60), (100,0), giving a stem from x = 40 to 60. Indexes outside 0 to 7
        /// return the origin.
        /// </summary>
        public override Vector2D GetVertex(int number)
        {
            double displacementXLeft = RelativeDisplacementXLeft;
            double displacementYLeft = RelativeDisplacementYLeft;
            double displacementXRight = RelativeDisplacementXRight;
            double displacementYRight = RelativeDisplacementYRight;
            double width = Size.X;
            double height = Size.Y;
            switch (number)
            {
                case 0:
                    return new Vector2D(0, 0);
                case 1:
                    return new Vector2D(0, height * (1 - displacementYLeft));
                case 2:
                    return new Vector2D(width * displacementXLeft, height * (1 - displacementYLeft));
                case 3:
                    return new Vector2D(width * displacementXLeft, height);
                case 4:
                    return new Vector2D(width * (1 - displacementXRight), height);
                case 5:
                    return new Vector2D(width * (1 - displacementXRight), height * (1 - displacementYRight));
                case 6:
                    return new Vector2D(width, height * (1 - displacementYRight));
                case 7:
                    return new Vector2D(width, 0);
            }
            return new Vector2D(0, 0);
        }

        /// <summary>
        /// The list leaves the origin along the x = 0 edge, opposite in turn to the base rectangle,
        /// so port offsets use the other sign.
        /// </summary>
        public override bool IsClockwisePerimeter => false;

        public override int GetVertexAmount()
        {
            return 8;
        }
    }
}
