/*
 * Bar-chart mockup block. It draws axes along the left and bottom edges, then four bars that
 * alternate a darker shade of the fill with the fill itself, then its text, which is placed around
 * the shape.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Mockup.Chart")]
	public class MockupChart : MockupBase
	{
		public MockupChart()
		{
			this.TextPlacement = Drawing.TextPlacement.Around;
		}

		#region properties

		public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();

		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true, DefaultValue = Direction.Horizontal)]
		public Direction Orientation
		{
			get { return (Direction)GetValue(OrientationPropertyKey); }
			set { SetValue(OrientationPropertyKey, value); }
		}

		#endregion

		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawPolyline(new[] { new Vector2D(0, 0), new Vector2D(0, Size.Y), new Vector2D(Size.X, Size.Y) }, this.GetPen());

			// Each bar is given as fractions of the block: where its center lies across the bars,
			// its thickness, and its length along the bars.
			this.DrawRectangle(context, 0.24, 0.11, 0.5, BackFill1);
			this.DrawRectangle(context, 0.36, 0.11, 0.6, Fill);
			this.DrawRectangle(context, 0.64, 0.11, 0.9, BackFill1);
			this.DrawRectangle(context, 0.76, 0.11, 0.8, Fill);

			this.DrawText(context);
		}

		/// <summary>
		/// Horizontal bars start at x = 0 and grow to the right, while vertical bars rise from the
		/// bottom edge. With height 100, center 0.24 and thickness 0.11, a horizontal bar spans y
		/// 18.5 to 29.5. Any other Orientation value draws no bar.
		/// </summary>
		private void DrawRectangle(IDrawingContext context, double center, double perpendicular, double parallel, FillPattern fill)
		{
			switch (Orientation)
			{
				case Direction.Horizontal:
					context.DrawRectangle(new Vector2D(0, Size.Y * (center - perpendicular / 2)), new Vector2D(Size.X * parallel, Size.Y * perpendicular), 0, fill, this.GetPen());
					break;

				case Direction.Vertical:
					context.DrawRectangle(new Vector2D(Size.X * (center - perpendicular / 2), Size.Y - Size.Y * parallel), new Vector2D(Size.X * perpendicular, Size.Y * parallel), 0, fill, this.GetPen());
					break;
			}
		}
	}
}
