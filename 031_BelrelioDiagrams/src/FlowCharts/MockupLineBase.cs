/*
 * Base for line-shaped mockup elements: Orientation picks the axis the element runs along and
 * Orientation2 the axis across it. GetPoint maps a fraction of the length plus offsets to local
 * coordinates, and Draw sets up transform and opacity before calling the subclass's DrawContent.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
    public class MockupLineBase : MockupBase {
        /// <summary>
        /// Описание ориентации элемента. 
        /// По умолчанию <see cref="Direction.Left"/>.
        /// </summary>
        [AutomatedProperty(DefaultValue = Direction.Left, IsNotNull = true)]
        [UpdatesVisuals]
        public Direction Orientation {
            get { return (Direction)GetValue(OrientationPropertyKey); }
            set { SetValue(OrientationPropertyKey, value); }
        }

        protected Direction Orientation2 {
            get => Vector2D.PerpendicularDirection(Orientation);
        }

        public MockupLineBase() : base() {
            TextPlacement = Drawing.TextPlacement.Middle;

        }

        /// <summary>
        /// p is the fraction of the length along Orientation, offset is added along it, and offset2
        /// moves across it from the midline; on an element 100 long and 20 across, GetPoint(0.5,
        /// -5) gives 50 along and 5 across.
        /// </summary>
        protected Vector2D GetPoint(double p, double offset2 = 0, double offset = 0) {
            return new Vector2D(Orientation, Size[Orientation] * p + offset, Size[Orientation2] / 2 + offset2);
        }

        /// <summary>
        /// The Begin and Start calls are closed in reverse order after the text. Only DrawContent
        /// gets the sketch wrapper, so text is drawn plainly in either mode.
        /// </summary>
        public override void Draw(IDrawingContext context) {
            context.BeginTransformGroup(Location, Rotation);
            context.StartOpacityLayer(Opacity, this.GetShadow());
            if (IsSketch) {
                DrawContent(new SketchDrawingContext(context));
            }
            else {
                DrawContent(context);
            }
            this.DrawText(context);
            context.EndOpacityLayer();
            context.EndTransform();
        }

        public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();
    }
}
