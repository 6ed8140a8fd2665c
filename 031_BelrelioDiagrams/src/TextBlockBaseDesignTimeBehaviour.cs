/*
 * Handles design-time editing of text blocks. A block may be replaced by any TextBlockBase type,
 * and its Text and TextFormat are copied to the replacement before the base replace runs.
 * ShowEditor picks a bounded editor for inside text and a positioned editor otherwise. Both are
 * translated by the block's Location and rotated by its Rotation.
 */
using System.Reflection;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[DesignTimeBehaviour(typeof(TextBlockBase))]
    public class TextBlockBaseDesignTimeBehaviour : DesignTimeBehaviour<TextBlockBase>
    {
        public override bool CanBeReplacedWith(TextBlockBase element, System.Type type)
        {
            // Only the target type is checked. The element itself plays no part.
            return typeof(TextBlockBase).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo());
        }

        public override void OnReplace(TextBlockBase element, object newElement)
        {
            (newElement as TextBlockBase).Text = element.Text;
            (newElement as TextBlockBase).TextFormat = element.TextFormat;
            base.OnReplace(element, newElement);
        }

        public override async void ShowEditor(TextBlockBase element, string startText)
        {
            RichTextEditorParameters parameters;
            if (element.TextPlacement == TextPlacement.Inside)
            {
                // The bounds are in the block's local coordinates from the origin, shrunk by the
                // text margins.
                Rectangle2D bounds = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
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
                // With size (100, 40), relative position (0.5, 1) and displacement (0, 10), the
                // text sits at (50, 50) in local coordinates.
                Vector2D textPos = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;

                parameters = new PositionedRichTextEditorParameters()
                {
                    Translate = element.Location,
                    Angle = element.Rotation,
                    TextPosition = textPos,
                    TextPivot = element.TextPivotPosition,
                    TextAlign = element.TextAlignment,
                    Font = element.GetFont(),
                    TextFormat = element.TextFormat
                };
            }

            await RichTextEditorUtilities.EditText(Container, element, parameters, startText);
        }
    }
}
