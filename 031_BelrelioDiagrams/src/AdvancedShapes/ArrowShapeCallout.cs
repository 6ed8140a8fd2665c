/*
 * Draws a text block outlined as a central rectangle with arrows: two arms pointing left and right
 * for the Double kind, four arms pointing in every direction for Quad. Each shape parameter is
 * stored as a fraction of the block's size, and the Relative* wrappers pass it through Clamp(0,
 * 0.5). DrawContent reads only those wrappers and scales each fraction pair by Size to get the
 * polygon's vertices.
 */
using System;

using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Arrow callout shapes.
	/// </summary>
	[StoredClass("Diagrams.ArrowShapeCallout")]
	public class ArrowShapeCallout : TextBlockBase
	{
		/// <summary>
		/// Kind of callout.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public ArrowShapeCalloutKind CalloutKind
		{
			get { return (ArrowShapeCalloutKind)GetValue(CalloutKindPropertyKey); }
			set { SetValue(CalloutKindPropertyKey, value); }
		}

		/// <summary>
		/// Size of rect part.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public double RectangleSize
		{
			get { return (double)GetValue(RectangleSizePropertyKey); }
			set { SetValue(RectangleSizePropertyKey, value); }
		}

		/// <summary>
		/// Size of rect part relative to bounding box.
		/// </summary>
		public double RelativeRectangleSize
		{
			// The setter clamps before storing, so values written here stay within 0..0.5. Values
			// written straight to RectangleSize are stored as given, but the getter still limits
			// what drawing sees.
			get { return RectangleSize.Clamp(0, 0.5); }
			set { RectangleSize = value.Clamp(0, 0.5); }
		}

		/// <summary>
		/// Size of arrow part. NOTE: other parameter might be limited!
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public double ArrowWidth
		{
			get { return (double)GetValue(ArrowWidthPropertyKey); }
			set { SetValue(ArrowWidthPropertyKey, value); }
		}

		/// <summary>
		/// Size of arrow part relative to bounding box. NOTE: other parameter might be limited!
		/// </summary>
		public double RelativeArrowWidth
		{
			get { return ArrowWidth.Clamp(0, 0.5); }
			set { ArrowWidth = value.Clamp(0, 0.5); }
		}

		/// <summary>
		/// The arrow cap.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesLayout]
		public Vector2D ArrowCap
		{
			get { return (Vector2D)GetValue(ArrowCapPropertyKey); }
			set { SetValue(ArrowCapPropertyKey, value); }
		}

		/// <summary>
		/// X and Y are clamped independently. X is the arrowhead's length back from its tip along
		/// the arm. Y is how far the head's outer corners sit from the box edge, so the head spans
		/// Y..1-Y across the arm.
		/// </summary>
		private Vector2D ArrowCapClamp(Vector2D p)
		{
			return new Vector2D(p.X.Clamp(0, 0.5), p.Y.Clamp(0, 0.5));
		}

		/// <summary>
		/// The arrow cap.
		/// </summary>
		public Vector2D RelativeArrowCap
		{
			get { return ArrowCapClamp(ArrowCap); }
			set { ArrowCap = ArrowCapClamp(value); }
		}

		/// <summary>
		/// Draws the shape content.
		/// </summary>
		/// <param name="context">Drawing context.</param>
		protected override void DrawContent(IDrawingContext context)
		{
			// The clamped wrappers are read once, so every vertex uses the same values.
			var rs = RelativeRectangleSize;
			var aw = RelativeArrowWidth;
			var cap = RelativeArrowCap;
			double x, y;
			x = cap.X;
			y = cap.Y;

			// Only Double and Quad draw anything; any other kind value produces no outline.
			switch (CalloutKind)
			{
				case ArrowShapeCalloutKind.Double:
					// The outline starts at the rectangle's top-left corner, passes through the
					// right arrowhead, then the bottom edge, then the left arrowhead. With the key
					// values and Size (200, 100): the rectangle spans x 60..140, the shafts span y
					// 45..55, the heads start at x 170 and 30 and spread over y 30..70, and the
					// tips sit at (200, 50) and (0, 50).
					this.DrawPolygon(context,
						Size.MultiplyComponents(rs, 0),
						Size.MultiplyComponents(1 - rs, 0),
						Size.MultiplyComponents(1 - rs, aw),

						Size.MultiplyComponents(1 - x, aw),
						Size.MultiplyComponents(1 - x, y),
						Size.MultiplyComponents(1 - 0, 0.5),
						Size.MultiplyComponents(1 - x, 1 - y),
						Size.MultiplyComponents(1 - x, 1 - aw),

						Size.MultiplyComponents(1 - rs, 1 - aw),
						Size.MultiplyComponents(1 - rs, 1),
						Size.MultiplyComponents(rs, 1),
						Size.MultiplyComponents(rs, 1 - aw),

						Size.MultiplyComponents(x, 1 - aw),
						Size.MultiplyComponents(x, 1 - y),
						Size.MultiplyComponents(0, 0.5),
						Size.MultiplyComponents(x, y),
						Size.MultiplyComponents(x, aw),
						Size.MultiplyComponents(rs, aw));
					break;
				case ArrowShapeCalloutKind.Quad:
					// This follows the same pattern extended to four arms. The top and bottom arms
					// swap the cap components, so there X measures along the vertical axis and Y
					// across it.
					this.DrawPolygon(context,
						Size.MultiplyComponents(rs, rs),
						Size.MultiplyComponents(aw, rs),
						Size.MultiplyComponents(aw, x),
						Size.MultiplyComponents(y, x),
						Size.MultiplyComponents(0.5, 0),
						Size.MultiplyComponents(1 - y, x),
						Size.MultiplyComponents(1 - aw, x),
						Size.MultiplyComponents(1 - aw, rs),
						Size.MultiplyComponents(1 - rs, rs),
						Size.MultiplyComponents(1 - rs, aw),
						Size.MultiplyComponents(1 - x, aw),
						Size.MultiplyComponents(1 - x, y),
						Size.MultiplyComponents(1 - 0, 0.5),
						Size.MultiplyComponents(1 - x, 1 - y),
						Size.MultiplyComponents(1 - x, 1 - aw),
						Size.MultiplyComponents(1 - rs, 1 - aw),
						Size.MultiplyComponents(1 - rs, 1 - rs),
						Size.MultiplyComponents(1 - aw, 1 - rs),
						Size.MultiplyComponents(1 - aw, 1 - x),
						Size.MultiplyComponents(1 - y, 1 - x),
						Size.MultiplyComponents(0.5, 1),
						Size.MultiplyComponents(y, 1 - x),
						Size.MultiplyComponents(aw, 1 - x),
						Size.MultiplyComponents(aw, 1 - rs),
						Size.MultiplyComponents(rs, 1 - rs),
						Size.MultiplyComponents(rs, 1 - aw),
						Size.MultiplyComponents(x, 1 - aw),
						Size.MultiplyComponents(x, 1 - y),
						Size.MultiplyComponents(0, 0.5),
						Size.MultiplyComponents(x, y),
						Size.MultiplyComponents(x, aw),
						Size.MultiplyComponents(rs, aw));
					break;
			}
		}

		/// <summary>
		/// Each key is built with the value used in the Double example: the Quad kind, rectangle
		/// size 0.3, arrow width 0.45 and cap (0.15, 0.3).
		/// </summary>
		public static readonly AutomatedPropertyKey CalloutKindPropertyKey = new AutomatedPropertyKey(ArrowShapeCalloutKind.Quad);
		public static readonly AutomatedPropertyKey RectangleSizePropertyKey = new AutomatedPropertyKey(0.3);
		public static readonly AutomatedPropertyKey ArrowWidthPropertyKey = new AutomatedPropertyKey(0.45);
		public static readonly AutomatedPropertyKey ArrowCapPropertyKey = new AutomatedPropertyKey(new Vector2D(0.15, 0.3));
	}
}
