/*
 * Draws a text block as a parallelogram whose top edge is shifted right and bottom edge shifted
 * left by RelativeDisplacement times the width. The side ports sit on the midpoints of the slanted
 * edges, and the top and bottom ports at the centres of those edges.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Parallelogram block type.
	/// </summary>
	[StoredClass("Diagrams.Parallelogram")]
	public class Parallelogram : TextBlockBase
	{
		/// <summary>
		/// Displacement of the pallelogram.
		/// </summary>
		[UpdateConnections]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true, DefaultValue = 0.2)]
		public double Displacement
		{
			get { return (double)GetValue(DisplacementPropertyKey); }
			set { SetValue(DisplacementPropertyKey, value); }
		}

		/// <summary>
		/// Displacement relative to the width (from 0 to 1).
		/// </summary>
		public double RelativeDisplacement
		{
			// The value is clamped to 0..1 both when read and when stored.
			get { return Displacement.Clamp(0, 1); }
			set { Displacement = value.Clamp(0, 1); }
		}

		/// <summary>
		/// Draws the content of the shape.
		/// </summary>
		protected override void DrawContent(IDrawingContext context)
		{
			// With width 100 and displacement 0.2, the top edge spans x 20..100 and the bottom
			// edge spans x 0..80.
			var points = new[]
			{
				new Vector2D(RelativeDisplacement * Size.X, 0),
				new Vector2D(Size.X, 0),
				new Vector2D(Size.X - RelativeDisplacement * Size.X, Size.Y),
				new Vector2D(0, Size.Y)
			};

			this.DrawPolygon(context, points);
		}

        /// <summary>
        /// Registers the ports.
        /// </summary>
        protected override void RegisterPorts()
        {
			base.RegisterPorts();
            // With the same numbers, the left port is at (10, H/2), the right port at (90, H/2),
            // the top port at x 60 and the bottom port at x 40.
            RegisterPort(leftPortName, () => new Vector2D(RelativeDisplacement * Size.X / 2, Size.Y / 2), 180);
            RegisterPort(rightPortName, () => new Vector2D(Size.X - RelativeDisplacement * Size.X / 2, Size.Y / 2), 0);
            RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(0.5 + RelativeDisplacement / 2, 0)), 270);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(0.5 - RelativeDisplacement / 2, 1)), 90);
        }

		public static readonly AutomatedPropertyKey DisplacementPropertyKey = new AutomatedPropertyKey();
    }
}
