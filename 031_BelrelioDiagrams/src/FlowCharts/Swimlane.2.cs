using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a swimlane in a flowchart diagram.
    /// </summary>
    [StoredClass("FlowCharts.Swimlane")]
    public class Swimlane : SwimlaneBase
    {
        /// <summary>
        /// Key for the HeaderSizeProperty.
        /// </summary>
        public static readonly AutomatedPropertyKey HeaderSizePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the size of the header for the swimlane.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 40.0d, IsNotNull = true)]
        public double HeaderSize
        {
            // HeaderSize holds the raw stored value. It is not clamped here and can exceed the
            // current size.
            get => (double)GetValue(HeaderSizePropertyKey);
            set => SetValue(HeaderSizePropertyKey, value);
        }

        /// <summary>
        /// Gets or sets the absolute header size of the element.
        /// </summary>
        public double AbsoluteHeaderSize
        {
            get
            {
                // The header lies across the width unless the lane is vertical. The value is
                // clamped again on every read, because a resize can shrink Size below the stored
                // HeaderSize. With HeaderSize 40 and width 30, horizontal gives 30.
                if (Orientation != SwimlaneOrientation.Vertical)
                    return MathUtilities.Clamp(HeaderSize, 0.0, Size.X);
                else
                    return MathUtilities.Clamp(HeaderSize, 0.0, Size.Y);
            }
            set
            {
                // The setter clamps against the size at the moment it is called. A later resize is
                // covered by the clamp in the getter.
                if (Orientation == SwimlaneOrientation.Vertical)
                    HeaderSize = MathUtilities.Clamp(value, 0.0, Size.Y);
                else
                    HeaderSize = MathUtilities.Clamp(value, 0.0, Size.X);
            }
        }

        /// <summary>
        /// Gets the bounding rectangle of the text in the swimlane.
        /// </summary>
        public override Rectangle2D TextBounds
        {
            get
            {
                // In a vertical lane the header is a top strip of full width; otherwise it is a
                // left strip of full height. The strip size is always AbsoluteHeaderSize.
                if (Orientation == SwimlaneOrientation.Vertical)
                    return new Rectangle2D(Vector2D.Empty, new Vector2D(Size.X, AbsoluteHeaderSize));
                else
                    return new Rectangle2D(Vector2D.Empty, new Vector2D(AbsoluteHeaderSize, Size.Y));
            }
        }

        /// <summary>
        /// Gets the layout element ignore kind for this swimlane.
        /// </summary>
        public override LayoutElementIgnoreKind LayoutElementIgnoreKind => LayoutElementIgnoreKind.NewPath;

        /// <summary>
        /// Draws the content of the swimlane.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Only the header area is filled; the body is left unfilled. The pen is transparent,
            // so the outline and the divider are drawn next.
            context.DrawRectangle(TextBounds.Location, TextBounds.Size, 0.0, Fill, Pen.Transparent);
            this.DrawClosedPolyLine(context, new Vector2D[]
            {
                Vector2D.Empty, Size.MultiplyComponents(0.0, 1.0), Size, Size.MultiplyComponents(1.0, 0.0)
            });

            // The divider sits at AbsoluteHeaderSize, so it always matches the text bounds.
            if (Orientation == SwimlaneOrientation.Horizontal)
                this.DrawLine(context, new Vector2D(AbsoluteHeaderSize, 0.0), new Vector2D(AbsoluteHeaderSize, Size.Y));
            else
                this.DrawLine(context, new Vector2D(0.0, AbsoluteHeaderSize), new Vector2D(Size.X, AbsoluteHeaderSize));
        }
    }
}
