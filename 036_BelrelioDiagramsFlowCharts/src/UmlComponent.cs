/*
 * UML component block: a rectangle with two tabs straddling its left edge, each 2/5 of the width
 * and 1/4 of the height. The text margins and the bounding box are widened to account for the
 * tabs.
 */
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.Component")]
	public class UmlComponent : TextBlockBase
	{
		public UmlComponent()
		{ }

		protected double RelativeCalloutWidth
		{
			get { return 2.0 / 5.0; }
		}

		protected double RelativeCalloutHeight
		{
			get { return 1.0 / 4.0; }
		}

		public override Belrelio.Drawing.Margins TextMargins
		{
			get
			{
				// The left margin clears the half of each tab that lies inside the body. For
				// example, width 100 gives 100·0.4/2 + 4 = 24.
				return new Belrelio.Drawing.Margins(Size.X * RelativeCalloutWidth / 2 + 4, 4, 4, 4);
			}
		}

		/// <summary>
		/// Extends the logical box to the left by half a tab width. The origin moves along the
		/// block's rotated x-axis, so the tabs stay inside the box when the block is rotated.
		/// </summary>
		public override Belrelio.Rectangle2D GetBoundingBox()
		{
			return new Belrelio.Drawing.LogicalBounds(
				this.Location - new Vector2D(this.Size.X * RelativeCalloutWidth / 2, 0).Rotate(GeometryUtilities.ConvertToRadians(this.Rotation)),
				this.Size + new Vector2D(this.Size.X * RelativeCalloutWidth / 2, 0),
				Rotation).GetBoundingBox();
		}

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size, 0);
			// Each tab is centered on the left edge, at 0.25 and 0.75 of the height. For Size
			// (100, 80), the tabs span x −20 to 20, and y 10 to 30 and 50 to 70.
			this.DrawRectangle(context, Size.MultiplyComponents(-RelativeCalloutWidth / 2, 0.25 - RelativeCalloutHeight / 2), Size.MultiplyComponents(RelativeCalloutWidth, RelativeCalloutHeight), 0);
			this.DrawRectangle(context, Size.MultiplyComponents(-RelativeCalloutWidth / 2, 0.75 - RelativeCalloutHeight / 2), Size.MultiplyComponents(RelativeCalloutWidth, RelativeCalloutHeight), 0);
		}
	}
}
