using Belrelio.Serialization;
using System;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// A floor plan room with two outward displaced corners.
    /// </summary>
    [StoredClass("FloorPlans.TRoom")]
    public class FloorPlanTRoom : FloorPlanRoomBase
    {
        #region Dependecy properties

        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="DisplacementXLeft"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey DisplacementXLeftPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the x displacement of the left corners.
        /// </summary>
        [UpdateConnections]
        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        public double DisplacementXLeft { get { return (double)GetValue(DisplacementXLeftPropertyKey); } set { SetValue(DisplacementXLeftPropertyKey, value); } }

        /// <summary>
        /// Gets or sets the x displacement of the left corners relative to the width of the room.
        /// </summary>
        public double RelativeDisplacementXLeft { get { return MathUtilities.Clamp(DisplacementXLeft, 0, 1); } set { DisplacementXLeft = MathUtilities.Clamp(value, 0, 1 - RelativeDisplacementXRight); } }

        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="DisplacementYLeft"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey DisplacementYLeftPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the y displacement of the left corners.
        /// </summary>
        [UpdateConnections]
        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        public double DisplacementYLeft { get { return (double)GetValue(DisplacementYLeftPropertyKey); } set { SetValue(DisplacementYLeftPropertyKey, value); } }

        /// <summary>
        /// Gets or sets the y displacement of the left corners relative to the height of the room.
        /// </summary>
        public double RelativeDisplacementYLeft { get { return MathUtilities.Clamp(DisplacementYLeft, 0, 1); } set { DisplacementYLeft = MathUtilities.Clamp(value, 0, 1); } }

        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="DisplacementXRight"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey DisplacementXRightPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the x displacement of the right corners.
        /// </summary>
        [UpdateConnections]
        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesVisuals]
        public double DisplacementXRight { get { return (double)GetValue(DisplacementXRightPropertyKey); } set { SetValue(DisplacementXRightPropertyKey, value); } }

        /// <summary>
        /// Gets or sets the x displacement of the right corners relative to the width of the room.
        /// </summary>
        public double RelativeDisplacementXRight { get { return MathUtilities.Clamp(DisplacementXRight, 0, 1); } set { DisplacementXRight = MathUtilities.Clamp(value, 0, 1 - RelativeDisplacementXLeft); } }
        
        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="DisplacementYRight"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey DisplacementYRightPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the y displacement of the right corners.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdateConnections]
        public double DisplacementYRight { get { return (double)GetValue(DisplacementYRightPropertyKey); } set { SetValue(DisplacementYRightPropertyKey, value); } }
        
        /// <summary>
        /// Gets or sets the y displacement of the right corners relative to the height of the room.
        /// </summary>
        public double RelativeDisplacementYRight { get { return MathUtilities.Clamp(DisplacementYRight, 0, 1); } set { DisplacementYRight = MathUtilities.Clamp(value, 0, 1); } }
        
        /// <summary>
        /// Gets the maximum value of <see cref="Thickness"/>.
        /// </summary>
        protected override double MaxThickness
        {
            // This is half the base limit, because the notches make the wall segments narrower
            // than the full size.
            get { return Math.Min(Size.X, Size.Y) / 4; }
        }

        /// <summary>
        /// Gets the point of <see cref="VertexTransform(Vector2D)"/> in the body.
        /// </summary>
        /// <param name="number">Number of the vertex.</param>
        /// <returns></returns>
        public override Vector2D GetVertex(int number)
        {
            // The relative values are read once, so all eight vertices use one consistent
            // snapshot.
            var relDisplacementXLeft = RelativeDisplacementXLeft;
            var relDisplacementYLeft = RelativeDisplacementYLeft;
            var relDisplacementXRight = RelativeDisplacementXRight;
            var relDisplacementYRight = RelativeDisplacementYRight;

            var width = Size.X;
            var height = Size.Y;
            switch (number)
            {
                // Counterclockwise order starts at the origin. The left part is notched down by
                // YLeft and in by XLeft, and the right part is notched the same way by the Right
                // values. Size 100×100 with 0.4 gives (0,60), (40,60), (40,100), (60,100),
                // (60,60), (100,60).
                case 0: return new Vector2D(0, 0);
                case 1: return new Vector2D(0, height * (1 - relDisplacementYLeft));
                case 2: return new Vector2D(width * relDisplacementXLeft, height * (1 - relDisplacementYLeft));
                case 3: return new Vector2D(width * relDisplacementXLeft, height);
                case 4: return new Vector2D(width * (1 - relDisplacementXRight), height);
                case 5: return new Vector2D(width * (1 - relDisplacementXRight), height * (1 - relDisplacementYRight));
                case 6: return new Vector2D(width, height * (1 - relDisplacementYRight));
                case 7: return new Vector2D(width, 0);
                default: return new Vector2D(0, 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the wall body is arranged clockwise.
        /// </summary>
        public override bool IsClockwisePerimeter
        {
            // Vertices run in the opposite direction to the base rectangle, so the port offsets
            // flip.
            get { return false; }
        }


        /// <summary>
        /// Gets the number of corners of the object.
        /// </summary>
        /// <returns></returns>
        public override int GetVertexAmount()
        {
            return 8;
        }
        #endregion Dependecy properties
    }
}
