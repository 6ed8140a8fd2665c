/*
 * Base class for swimlane blocks that can be horizontal or vertical. Draw sets up the transform,
 * opacity and optional sketch mode, draws the subclass content, then draws the text inside
 * TextBounds. The text is rotated for vertical lanes.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class SwimlaneBase : TextBlockBase
	{
		public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = SwimlaneOrientation.Horizontal, IsNotNull = true)]
		[UpdatesVisuals]
		public SwimlaneOrientation Orientation
		{
			set { SetValue(OrientationPropertyKey, value); }
			get { return (SwimlaneOrientation)GetValue(OrientationPropertyKey); }
		}

		public abstract Rectangle2D TextBounds { get; }

		private void DrawText(IDrawingContext context)
		{
			var bounds = TextBounds;
			if (Orientation == SwimlaneOrientation.Vertical)
			{
				// For vertical lanes the text is laid out in a rectangle with width and height
				// swapped, turned by -90 degrees and moved to the bounds' bottom-left corner. A
				// 20×100 bound therefore becomes a 100×20 text box.
				context.PushTransform(AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(-90)) * AffineTransform.CreateTranslateTransform(bounds.Location + new Vector2D(0, bounds.Size.Y)));
				var newBounds = new Rectangle2D(new Vector2D(0, 0), new Vector2D(bounds.Size.Y, bounds.Size.X));
				context.DrawText(Text, newBounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground);
				// This Pop removes only the transform pushed just above it.
				context.Pop();
			}
			else
				context.DrawText(Text, bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground);
		}

		public override void Draw(IDrawingContext context)
		{
			// Pops below run in reverse order: the sketch mode when it was pushed, then opacity,
			// then the transform group.
			context.BeginTransformGroup(Location, Rotation);
			context.PushOpacity(Opacity);

			if (IsSketch)
				context.PushSketch();

			DrawContent(context);
			DrawText(context);

			if (IsSketch)
				context.Pop();

			context.Pop();
			context.Pop();
		}
	}
}
