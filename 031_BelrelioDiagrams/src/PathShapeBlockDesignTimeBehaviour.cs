/*
 * Opens the rich text editor for a path shape block, choosing parameters by text placement. Text
 * placed inside the bounds is edited in a box the size of the bounding box. Any other placement
 * puts the editor at a point computed relative to the shape. Both parameter sets carry the shape's
 * location, rotation, alignment, font and text format.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(PathShapeBlock))]
public class PathShapeBlockDesignTimeBehaviour : DesignTimeBehaviour<PathShapeBlock>
{
    public async override void ShowEditor(PathShapeBlock element, string startText)
    {
        RichTextEditorParameters parameters = null;
        if (element.TextPlacement == TextPlacement.InsideBounds)
        {
            var size = element.GetBoundingBox().Size;
            // The box starts at the origin because the editor is moved to the shape's location
            // separately, through Translate.
            var bounds = new Rectangle2D(Vector2D.Empty, size);
            parameters = new BoundedRichTextEditorParameters
            {
                Translate = element.GetBoundingBox().Location,
                Angle = element.Rotation,
                Bounds = bounds,
                TextAlign = element.TextAlignment,
                VerticalAlignment = element.VerticalAlignment,
                Font = element.GetFont(),
                TextFormat = element.TextFormat,
            };
        }
        else
        {

            // The text point is the size scaled per component by TextRelativePosition, plus
            // TextDisplacement. For example, size (100, 40), relative (0.5, 1) and displacement
            // (0, 5) give (50, 45).
            var textPosition = element.GetBoundingBox().Size.MultiplyComponents(element.TextRelativePosition) +
                element.TextDisplacement;
            parameters = new PositionedRichTextEditorParameters
            {
                Translate = element.GetBoundingBox().Location,
                Angle = element.Rotation,
                TextPosition = textPosition,
                TextPivot = element.TextPivotPosition,
                TextAlign = element.TextAlignment,
                Font = element.GetFont(),
                TextFormat = element.TextFormat
            };
        }
        await RichTextEditorUtilities.EditText(Container, element, parameters, startText);
    }
}
