/*
 * Opens an in-place text editor for a lifeline. The editor sits at TextPosition, is centered on
 * it, and uses the element's font. The edited result is written back to Text through the callback.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[DesignTimeBehaviour(typeof(UmlLifeline))]
	public class UmlLifelineDesignTimeBehaviour : DesignTimeBehaviour<UmlLifeline>
	{

		public override void ShowEditor(UmlLifeline element, string startText)
		{
			// Uses Resolve rather than ResolveOptional, so a text editor service is expected to be
			// registered.
			ITextEditorExecutor textEditor = Container.Resolve<ITextEditorExecutor>();
			string text = element.Text;
			bool selectAll = true;
			// Non-blank startText replaces the current text and leaves it unselected; otherwise
			// the existing text opens fully selected.
			if (!string.IsNullOrWhiteSpace(startText))
			{
				text = startText;
				selectAll = false;
			}

			textEditor.EditText(
				text, 
				Vector2D.Empty, 
				0, 
				element.TextPosition, 
				new Vector2D(0.5, 0.5),
				TextAlign.Center,
				element.GetFont(),
				selectAll,
				(t) => element.Text = t);
		}
	}
}
