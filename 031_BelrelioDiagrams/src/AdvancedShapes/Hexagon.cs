/*
 * Supplies six vertices to PolygonBase: left and right points at half height, and y=0 and y=h
 * edges inset from each side by Displacement times the width.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.Hexagon")]
	public class Hexagon : PolygonBase
	{

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="Displacement"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey DisplacementPropertyKey = new AutomatedPropertyKey();

		[UpdatesVisuals]
		[UpdateConnections]
		[AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
		public double Displacement
		{
			get { return (double)GetValue(DisplacementPropertyKey); }
			set { SetValue(DisplacementPropertyKey, value); }
		}

		/// <summary>
		/// Reads and stores Displacement clamped to 0..0.5; with width 100, 0.2 puts the y=0
		/// vertices at x=20 and x=80, and 0.7 clamps to 0.5 so both meet at x=50.
		/// </summary>
		public double RelativeDisplacement
		{
			get { return MathUtilities.Clamp(Displacement, 0, 0.5); }
			set { Displacement = MathUtilities.Clamp(value, 0, 0.5); }
		}



		public override Vector2D[] GetPoints()
		{
			return new Vector2D[] {
				new Vector2D(RelativeDisplacement*Size.X, 0),
				new Vector2D((1-RelativeDisplacement)*Size.X, 0),
				new Vector2D(Size.X, Size.Y/2),
				new Vector2D((1-RelativeDisplacement)*Size.X, Size.Y),
				new Vector2D(RelativeDisplacement * Size.X, Size.Y),
				new Vector2D(0, Size.Y/2),

			};
		}

	}
}
