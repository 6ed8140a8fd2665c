/*
 * Defines an L-shaped room: a rectangle of Size with a rectangular notch cut from the corner at x
 * = Size.X, y = 0, and two stored fractions set the notch's width and height. FloorPlanRoomBase
 * builds walls, drawing and ports from GetVertex and GetVertexAmount, so these overrides alone
 * change the outline, while MaxThickness caps the walls tighter than the base does.
 */
using Belrelio.Serialization;
using System;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.LRoom")]
    public class FloorPlanLRoom : FloorPlanRoomBase
    {
        public readonly static AutomatedPropertyKey DisplacementXPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double DisplacementX
        {
            get { return GetValue<double>(DisplacementXPropertyKey); }
            set { SetValue(DisplacementXPropertyKey, value); }
        }

        /// <summary>
        /// Clamps into [0, 1] on both read and write, so GetVertex never sees a fraction outside
        /// that range even when DisplacementX itself holds one.
        /// </summary>
        public double RelativeDisplacementX
        {
            get { return MathUtilities.Clamp(DisplacementX, 0, 1); }
            set { DisplacementX = MathUtilities.Clamp(value, 0, 1); }
        }

        public readonly static AutomatedPropertyKey DisplacementYPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public double DisplacementY
        {
            get { return GetValue<double>(DisplacementYPropertyKey); }
            set { SetValue(DisplacementYPropertyKey, value); }
        }

        public double RelativeDisplacementY
        {
            get { return MathUtilities.Clamp(DisplacementY, 0, 1); }
            set { DisplacementY = MathUtilities.Clamp(value, 0, 1); }
        }

        /// <summary>
        /// A third of the shorter side instead of the base's half, e.g. a 90 by 60 room caps
        /// ActualThickness at 20.
        /// </summary>
        protected override double MaxThickness => Math.Min(Size.X, Size.Y) / 3;

        /// <summary>
        /// Traced with Size 100 by 100 and both fractions 0.4: (0,0), (0,100), (100,100), (100,40),
        /// (60,40), (60,0), so the notch is 40 wide and 40 tall. Any index outside 0 to 5 returns
        /// the origin.
        /// </summary>
        public override Vector2D GetVertex(int number)
        {
            double displacementX = RelativeDisplacementX;
            double displacementY = RelativeDisplacementY;
            double width = Size.X;
            double height = Size.Y;
            switch (number)
            {
                case 0:
                    return new Vector2D(0, 0);
                case 1:
                    return new Vector2D(0, height);
                case 2:
                    return new Vector2D(width, height);
                case 3:
                    return new Vector2D(width, height * displacementY);
                case 4:
                    return new Vector2D(width * (1 - displacementX), height * displacementY);
                case 5:
                    return new Vector2D(width * (1 - displacementX), 0);
            }
            return new Vector2D(0, 0);
        }

        /// <summary>
        /// The vertices leave the origin along the x = 0 edge, the opposite turn to the base
        /// rectangle, so this is false and ClockwiseSign flips the sign used for port offsets.
        /// </summary>
        public override bool IsClockwisePerimeter => false;

        public override int GetVertexAmount()
        {
            return 6;
        }
    }
}
