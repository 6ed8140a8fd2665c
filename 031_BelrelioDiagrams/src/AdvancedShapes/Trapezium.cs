using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Isosceles trapezium: the top edge is inset from both sides by the same fraction of the
	/// width.
	/// </summary>
	[StoredClass("Diagrams.Trapezium")]
	public class Trapezium : TextBlockBase
	{
#region Properties

		/// <summary>
		/// A key identifying the property.
		/// </summary>
		public static readonly AutomatedPropertyKey DisplacementPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Gets or sets the displacement.
		/// </summary>
		/// <value>The displacement.</value>
		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
		[UpdateConnections]
		public double Displacement
		{
			get
			{
				return (double)(GetValue(DisplacementPropertyKey));
			}
			set
			{
				SetValue(DisplacementPropertyKey, value);
			}
		}

		/// <summary>
		/// Gets or sets the relative displacement, that is a displacement relative to the size.
		/// </summary>
		/// <value>The displacement.</value>
		public double RelativeDisplacement
		{
			// Clamped to [0, 0.5] so the two top corners never cross; 0.5 turns the shape into a
			// triangle.
			get
			{
				return Displacement.Clamp(0, 0.5);
			}
			set
			{
				Displacement = value.Clamp(0, 0.5);
			}
		}

#endregion
#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			Vector2D[] points = new Vector2D[] {
					new Vector2D(RelativeDisplacement * this.Size.X, 0),
					new Vector2D((1 - RelativeDisplacement) * Size.X, 0),
					new Vector2D(Size.X, Size.Y),
					new Vector2D(0.0, Size.Y)
				};

			this.DrawPolygon(context, points);
		}

#endregion
#region Ports

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// Midpoint of the slanted side: displacement 0.2 on width 100 puts the left port at x
			// = 10 and the right port at x = 90.
			RegisterPort(leftPortName, () => new Vector2D(RelativeDisplacement  * Size.X / 2.0, Size.Y / 2.0), 180);
			RegisterPort(rightPortName, () => new Vector2D((1 - RelativeDisplacement / 2.0) * Size.X, Size.Y / 2.0), 0);
		}

#endregion
	}
}
