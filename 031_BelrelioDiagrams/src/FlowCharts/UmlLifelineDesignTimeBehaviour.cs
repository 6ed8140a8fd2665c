/*
 * Opens the text editor at a UmlLifeline's TextPosition, in the element's font, and writes the
 * result back to Text.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  [DesignTimeBehaviour(typeof(UmlLifeline))]
  public class UmlLifelineDesignTimeBehaviour : DesignTimeBehaviour<UmlLifeline>
  {
    public override void ShowEditor(UmlLifeline element, string startText)
    {
      ITextEditorExecutor editor = Container.Resolve<ITextEditorExecutor>();

      string defaultContent = element.Text;
      bool overrideContent = true;

      // Typed start text becomes the initial content with override off. Otherwise the current text
      // is shown with override on.
      if (!string.IsNullOrWhiteSpace(startText))
      {
        defaultContent = startText;
        overrideContent = false;
      }

      editor.EditText(
        defaultContent,
        Vector2D.Empty,
        0,
        element.TextPosition,
        new Vector2D(0.5, 0.5),
        TextAlign.Left | TextAlign.Center,
        element.GetFont(),
        overrideContent,
        t => element.Text = t);
    }
  }
}
