/*
 * Draws a crescent with both horns at the right corners of the box. R, clamped to [0, 1], scales
 * the second arc's horizontal extent to Size.X * (1 - R), and one port moves with it.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.Moon")]
	public class Moon : TextBlockBase
	{
#region Properties

		/// <summary>
		/// A key identifying the property.
		/// </summary>
		public static readonly AutomatedPropertyKey RPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Gets or sets the R.
		/// </summary>
		/// <value>The R.</value>
		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = 0.5, IsNotNull = true)]
		[UpdateConnections]
		public double R
		{
			get
			{
				return (double)(GetValue(RPropertyKey));
			}
			set
			{
				SetValue(RPropertyKey, value);
			}
		}

		public double RelativeR
		{
			get
			{
				return R.Clamp(0, 1.0);
			}
			set
			{
				R = value.Clamp(0, 1.0);
			}
		}

#endregion
#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			double x1 = this.Size.X;
			// With width 100 and R 0.5, the first arc uses 100 and the second uses 50. R = 1 gives
			// 0.
			double x2 = this.Size.X * (1 - this.RelativeR);
			double y = this.Size.Y / 2;

			Vector2D[] points = new Vector2D[] { new Vector2D(this.Size.X, 0), new Vector2D(this.Size.X, this.Size.Y) };
			DrawingPathGeometry geometry = new DrawingPathGeometry();
			geometry.StartPoint = points[0];

			// Both arcs join the same two right-hand corners, one running to the bottom and one
			// back to the top, so the path closes on itself.
			geometry.AddArc(new Vector2D(x1, y), 0, 1, 0, points[1]);
			geometry.AddArc(new Vector2D(x2, y), 0, 0, 1, points[0]);

			this.DrawGeometry(context, geometry);
		}

#endregion
#region Ports

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// This port follows R. Width 100 and R 0.5 put it at (50, height / 2).
			RegisterPort(rightPortName, () => new Vector2D(Size.X * RelativeR, Size.Y / 2.0), 0);
			RegisterPort(topPortName, () => new Vector2D(Size.X, 0), 0);
			RegisterPort(bottomPortName, () => new Vector2D(Size.X, Size.Y), 0);
		}

#endregion
	}
}
