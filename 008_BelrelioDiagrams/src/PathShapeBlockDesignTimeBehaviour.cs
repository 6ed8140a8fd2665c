/*
 * Opens the rich text editor for a path shape block, choosing its parameters by text placement.
 * Centred text gets a bounded editor that covers the bounding-box size in local coordinates. Any
 * other placement gets a positioned editor at a point derived from that size. Both kinds translate
 * to the box location and use the block's rotation, font and format.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[DesignTimeBehaviour(typeof(PathShapeBlock))]
	public class PathShapeBlockDesignTimeBehaviour:DesignTimeBehaviour<PathShapeBlock>
	{
		public override async void ShowEditor(PathShapeBlock element, string startText)
		{
			RichTextEditorParameters parameters = null;
			if (element.TextPlacement == TextPlacement.Center)
			{
				var location = Vector2D.Empty;
				var bounds = element.GetBoundingBox();
				var size = bounds.Size;

				var rectangle2D = new Rectangle2D(location, size);
				parameters = new BoundedRichTextEditorParameters()
				{
					Translate = element.GetBoundingBox().Location,
					Angle = element.Rotation,
					Bounds = rectangle2D,
					TextAlign = element.TextAlignment,
					VerticalAlignment = element.VerticalAlignment,
					Font = element.GetFont(),
					TextFormat = element.TextFormat
				};
			}
			else
			{
				var bounds = element.GetBoundingBox();
				var size = bounds.Size;
				// Relative position scales the box size, then the displacement is added: a 200×100
				// box with relative position (0.5,1) and displacement (0,5) gives (100,105).
				var pos = size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;

				parameters = new PositionedRichTextEditorParameters()
				{
					Translate = element.GetBoundingBox().Location,
					Angle = element.Rotation,
					TextPosition = pos,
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
