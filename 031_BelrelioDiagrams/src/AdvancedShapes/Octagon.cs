/*
 * Supplies eight vertices to PolygonBase by cutting each corner of the Size rectangle.
 * DisplacementX sets how far each cut runs along the y=0 and y=h edges and DisplacementY along the
 * x=0 and x=w edges, both as fractions of the size. GetPoints reads them through the Relative
 * properties, which clamp them to 0..0.5.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.Octagon")]
	public class Octagon : PolygonBase
	{

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="DisplacementX"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey DisplacementXPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="DisplacementY"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey DisplacementYPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
		[UpdatesVisuals]
		[UpdateConnections]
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


		[UpdateConnections]
		[AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
		[UpdatesVisuals]
		public double DisplacementY
		{
			get { return (double)GetValue(DisplacementYPropertyKey); }
			set { SetValue(DisplacementYPropertyKey, value); }
		}

		public double RelativeDisplacementY
		{
			get { return MathUtilities.Clamp(DisplacementY, 0, 0.5); }
			set { DisplacementY = MathUtilities.Clamp(value, 0, 0.5); }
		}



		/// <summary>
		/// Vertices go around from the y=0 edge; Size (100, 50) with both fractions 0.2 gives
		/// (20,0), (80,0), (100,10), (100,40) and onward, and both at 0.5 merge neighbouring pairs
		/// into a four-point diamond.
		/// </summary>
		public override Vector2D[] GetPoints()
		{
			return new Vector2D[] {
				new Vector2D(RelativeDisplacementX*Size.X, 0),
				new Vector2D((1-RelativeDisplacementX)*Size.X, 0),
				new Vector2D(Size.X, RelativeDisplacementY*Size.Y),
				new Vector2D(Size.X, (1-RelativeDisplacementY)*Size.Y),
				new Vector2D((1-RelativeDisplacementX)*Size.X, Size.Y),
				new Vector2D(RelativeDisplacementX * Size.X, Size.Y),
				new Vector2D(0, (1-RelativeDisplacementY)*Size.Y),
				new Vector2D(0, RelativeDisplacementY * Size.Y),
			};
		}

	}
}
