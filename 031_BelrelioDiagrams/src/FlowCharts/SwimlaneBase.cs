using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents the base class for swimlane diagrams.
    /// </summary>
    public abstract class SwimlaneBase : TextBlockBase
    {
        /// <summary>
        /// Key for the OrientationProperty.
        /// </summary>
        public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the orientation of the swimlane.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = SwimlaneOrientation.Horizontal, IsNotNull = true)]
        public SwimlaneOrientation Orientation
        {
            get => (SwimlaneOrientation)GetValue(OrientationPropertyKey);
            set => SetValue(OrientationPropertyKey, value);
        }

        /// <summary>
        /// Gets the bounding rectangle of the text in the swimlane.
        /// </summary>
        public abstract Rectangle2D TextBounds { get; }

        private void DrawText(IDrawingContext context)
        {
            Rectangle2D bounds = TextBounds;

            if (Orientation == SwimlaneOrientation.Horizontal)
            {
                // The transform rotates by -90 degrees and then moves the origin to the
                // bottom-left of the header. Text drawn this way runs upward along a left header
                // strip.
                context.StartTransform(
                    AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(-90.0)) *
                    AffineTransform.CreateTranslateTransform(bounds.Location + new Vector2D(0.0, bounds.Size.Y)));
                // Width and height are swapped because the text is laid out in the rotated frame.
                // The header's height becomes the line length.
                Rectangle2D rectangle = new Rectangle2D(new Vector2D(0.0, 0.0), new Vector2D(bounds.Size.Y, bounds.Size.X));
                context.DrawText(Text, rectangle, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);

                // This must pair with StartTransform so the rotation does not leak into later
                // drawing.
                context.EndTransform();
            }
            else
            {
                context.DrawText(Text, bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
            }
        }

        /// <summary>
        /// Draws the swimlane on the specified drawing context.
        /// </summary>
        /// <param name="context">The drawing context to draw on.</param>
        public override void Draw(IDrawingContext context)
        {
            // Text is drawn after the content so it sits on top. It takes the plain context, so it
            // is never sketch-styled. Both stay inside the same opacity layer and transform.
            DrawingExtensions.BeginTransformGroup(context, Location, Rotation);
            context.StartOpacityLayer(Opacity, this.GetShadow());
            if (IsSketch)
                DrawContent(new SketchDrawingContext(context));
            else
                DrawContent(context);
            DrawText(context);
            // The layer and transform are closed in the reverse order of opening.
            context.EndOpacityLayer();
            context.EndTransform();
        }
    }
}
