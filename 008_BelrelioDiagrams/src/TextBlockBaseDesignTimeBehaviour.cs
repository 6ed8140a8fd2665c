/*
 * Sets design-time rules for text blocks. A block can be replaced only by a TextBlockBase type,
 * and the replacement receives the text and text format before the base replace handling runs. The
 * editor opens in one of two layouts chosen by TextPlacement. For Node placement it is bounded by
 * the block's size inset by ActualTextMargins. For any other placement it is anchored at a single
 * point with the block's pivot. Both layouts are translated by Location and rotated by Rotation.
 */
using System;
using System.Reflection;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(TextBlockBase))]
    public class TextBlockBaseDesignTimeBehaviour: DesignTimeBehaviour<TextBlockBase>
    {
        public override bool CanBeReplacedWith(TextBlockBase element, Type type)
        {
            // Checks only the candidate type: any TextBlockBase subclass passes, and any other
            // type fails.
            return typeof(TextBlockBase).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo());
        }

        /// <summary>
        /// Requires newElement to be a TextBlockBase. Text and TextFormat are copied before
        /// base.OnReplace runs.
        /// </summary>
        public override void OnReplace(TextBlockBase element, object newElement)
        {
            (newElement as TextBlockBase).Text = element.Text;
            (newElement as TextBlockBase).TextFormat = element.TextFormat;

            base.OnReplace(element, newElement);
        }

        public override async void ShowEditor(TextBlockBase element, string startText)
        {
            RichTextEditorParameters parameters = null;
            if (element.TextPlacement == TextPlacement.Node)
            {
                var bounds = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                parameters = new BoundedRichTextEditorParameters()
                {
                    Translate = element.Location,
                    Angle = element.Rotation,
                    Bounds = bounds,
                    TextAlign = element.TextAlignment,
                    VerticalAlignment = element.VerticalAlignment,
                    Font = element.GetFont(),
                    TextFormat = element.TextFormat
                };
            }
            else
            {
                var size = element.Size;
                // Example: size (100, 40), relative position (0.5, 1) and displacement (0, 5) give
                // a text position of (50, 45), which is then translated and rotated.
                var textPostion = size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                parameters = new PositionedRichTextEditorParameters()
                {
                    Translate = element.Location,
                    Angle = element.Rotation,
                    TextPosition = textPostion,
                    TextPivot = element.TextPivotPosition,
                    TextAlign = element.TextAlignment,
                    Font = element.GetFont(),
                    TextFormat = element.TextFormat
                };
            }

            await RichTextEditorUtilities.EditText(this.Container, element, parameters, startText);
        }
    }
}
