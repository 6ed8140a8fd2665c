/*
 * Draws a box as a front rectangle plus an extrusion toward the upper right. ControlPoint, the
 * front face's top-right corner, is Size's top-right corner moved back by ActualDepthVector and
 * clamped into Size. The front outline, the rear points and so the depth polygon are all built
 * from it.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Visual element which visualizes by 8 points like a cube
	/// </summary>
	[StoredClass("Diagrams.CubePseudo3DElement")]
	public class CubePseudo3DElement : Pseudo3DElement
	{
		/// <summary>
		/// Gets control point of the shape
		/// </summary>
		public Vector2D ControlPoint
		{
			get
			{
				var bounds = new Rectangle2D(Vector2D.Empty, Size);
				// With Size (100, 80) and depth (10, -10) this gives (90, 10), so the front face
				// spans x 0..90 and y 10..80.
				return bounds.Clamp(new Vector2D(Size.X, 0) - ActualDepthVector);
			}
		}

		/// <inheritdoc/>
		public override Margins TextMargins
		{
			get
			{
				// Widens the right and top margins by the depth so that text stays on the front
				// face.
				return new Margins(4, ActualDepthVector.X + 4, -ActualDepthVector.Y + 4, 4);
			}
		}

		/// <inheritdoc/>
		public override IEnumerable<Vector2D> GetRearPoints()
		{
			var c = ControlPoint;
			yield return new Vector2D(c.X, Size.Y);
			yield return new Vector2D(c.X, c.Y);
			yield return new Vector2D(0, c.Y);
		}

		private List<Vector2D> GetPoints()
		{
			var c = ControlPoint;
			var points = new List<Vector2D>();
			points.Add(new Vector2D(0, Size.Y));
			points.Add(new Vector2D(c.X, Size.Y));
			points.Add(new Vector2D(c.X, c.Y));
			points.Add(new Vector2D(0, c.Y));
			return points;
		}

		/// <inheritdoc/>
		public override void DrawMainElement(IDrawingContext context)
		{
			this.DrawPolygon(context, GetPoints());
		}

		/// <inheritdoc/>
		public override void DrawDepthElement(IDrawingContext context)
		{
			this.DrawPolygon(context, ConstructDepthPolygonDataByRearPoints());
		}

		/// <inheritdoc/>
		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// Ports sit at the middles of the front face's left and bottom sides and of the
			// extruded right and top sides: 45, 35, 55 and 45 in the example above.
			RegisterPort(leftPortName, () => new Vector2D(0, -ActualDepthVector.Y + (Size.Y - (-ActualDepthVector.Y)) / 2), 180);
			RegisterPort(rightPortName, () => new Vector2D(Size.X, (Size.Y - (-ActualDepthVector.Y)) / 2), 0);
			RegisterPort(topPortName, () => new Vector2D(ActualDepthVector.X + (Size.X - ActualDepthVector.X) / 2, 0), 270);
			RegisterPort(bottomPortName, () => new Vector2D((Size.X - ActualDepthVector.X) / 2, Size.Y), 90);
		}
	}
}
