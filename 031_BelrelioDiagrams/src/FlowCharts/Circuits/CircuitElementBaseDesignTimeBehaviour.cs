/*
 * Opens the rich text editor for a circuit element's label at the element position plus its text
 * displacement. The editor uses no translation, no angle, left alignment and a centred pivot.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[DesignTimeBehaviour(typeof(CircuitElementBase))]
	public class CircuitElementBaseDesignTimeBehaviour : DesignTimeBehaviour<CircuitElementBase>
	{
		public override async void ShowEditor(CircuitElementBase element, string startText)
		{
			// This is the same point that CircuitElementBaseTextPositionAdorner exposes, so the
			// editor opens where the label handle is shown.
			var pos = element.Position + element.TextDisplacement;
			await RichTextEditorUtilities.EditText(Container, element, new PositionedRichTextEditorParameters()
			{
				Translate = Vector2D.Empty,
				Angle = 0,
				Font = element.GetFont(),
				TextPosition = pos,
				TextAlign = TextAlign.Left,
				TextPivot = new Vector2D(0.5, 0.5),
			}, startText);
		}
	}
}
