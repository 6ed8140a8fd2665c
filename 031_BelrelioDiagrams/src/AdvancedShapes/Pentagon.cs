/*
 * Supplies five vertices to PolygonBase: an apex at the middle of the y=0 edge, side vertices on
 * x=0 and x=w at DisplacementY of the height, and base vertices on y=h inset by DisplacementX of
 * the width.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.Pentagon")]
	public class Pentagon : PolygonBase
	{

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="DisplacementX"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey DisplacementXPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="DisplacementY"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey DisplacementYPropertyKey = new AutomatedPropertyKey();

		[UpdateConnections]
		[AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
		[UpdatesVisuals]
		public double DisplacementX
		{
			get { return (double)GetValue(DisplacementXPropertyKey); }
			set { SetValue(DisplacementXPropertyKey, value); }
		}

		public double RelativeDisplacementX
		{
			get { return MathUtilities.Clamp(DisplacementX, 0, 0.5); }
			set { DisplacementX = MathUtilities.Clamp(value, 0, 0.5); }
		}


		[UpdatesVisuals]
		[UpdateConnections]
		[AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
		public double DisplacementY
		{
			get { return (double)GetValue(DisplacementYPropertyKey); }
			set { SetValue(DisplacementYPropertyKey, value); }
		}

		/// <summary>
		/// DisplacementX is capped at 0.5, where the base vertices meet in the middle, but this
		/// fraction may reach 1, which puts the side vertices on the y=h corners.
		/// </summary>
		public double RelativeDisplacementY
		{
			get { return MathUtilities.Clamp(DisplacementY, 0, 1); }
			set { DisplacementY = MathUtilities.Clamp(value, 0, 1); }
		}



		/// <summary>
		/// Size (100, 80) with the defaults 0.2 and 0.4 gives (50,0), (100,32), (80,80), (20,80),
		/// (0,32).
		/// </summary>
		public override Vector2D[] GetPoints()
		{
			return new Vector2D[] {
				new Vector2D(Size.X/2, 0),
				new Vector2D(Size.X, RelativeDisplacementY*Size.Y),
				new Vector2D(Size.X*(1-RelativeDisplacementX), Size.Y),
				new Vector2D(Size.X*RelativeDisplacementX, Size.Y),
				new Vector2D(0, RelativeDisplacementY*Size.Y),

			};
		}



	}
}
