using System;
using System.Collections.Generic;

using System.Windows;

using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Star block type.
	/// </summary>
	[StoredClass("Diagrams.Star")]
	public class Star : NGonBase
	{
		/// <summary>
		/// Radius of subvertices.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true, DefaultValue = 0.5)]
		public double InnerRadius
		{
			get { return (double)GetValue(InnerRadiusPropertyKey); }
			set { SetValue(InnerRadiusPropertyKey, value); }
		}

		/// <summary>
		/// Radius of subvertices relative to the outer radius.
		/// </summary>
		public double RelativeInnerRadius
		{
			// Stored value is returned unchanged, so values above 1 put subvertices outside the
			// outer vertices.
			get { return InnerRadius; }
			set { InnerRadius = value; }
		}

		/// <summary>
		/// Gets the angle of a subvertex.
		/// </summary>
		/// <param name="index">Index of the subvertex.</param>
		/// <returns>Angle of the subvertex.</returns>
		public double GetSubVertexAngle(int index)
		{
			// Offset by half a side step so each subvertex lies midway between vertex i and vertex
			// i+1; e.g. 5 sides gives 36 degrees extra.
			return StartAngle - 90 + index * 360.0 / Sides + 180.0 / Sides;
		}

		/// <summary>
		/// Gets the position of a subvertex.
		/// </summary>
		/// <param name="index">Index of the subvertex.</param>
		/// <returns>Position of the subvertex.</returns>
		public Vector2D GetSubVertexPoint(int index)
		{
			var angle = GeometryUtilities.ConvertToRadians(GetSubVertexAngle(index));
			// Scales the ellipse that fits the bounding box, so with a non-square size the star
			// stretches along with it.
			return Size / 2 + new Vector2D(Size.X * Math.Cos(angle), Size.Y * Math.Sin(angle)) / 2 * RelativeInnerRadius;
		}

		/// <summary>
		/// Gets the points of the surface of the polygon.
		/// </summary>
		/// <returns>Points of the polygon.</returns>
		private List<Vector2D> GetPoints()
		{
			var result = new List<Vector2D>();

			// Vertex and subvertex alternate, giving 2 * Sides points; zero sides gives an empty
			// list.
			for (int i = 0; i < Sides; i++)
			{
				result.Add(GetVertexPoint(i));
				result.Add(GetSubVertexPoint(i));
			}

			return result;
		}

		/// <summary>
		/// Draws the shape.
		/// </summary>
		/// <param name="context">Drawing context.</param>
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawPolygon(context, GetPoints());
		}

		public static readonly AutomatedPropertyKey InnerRadiusPropertyKey = new AutomatedPropertyKey();
	}
}
