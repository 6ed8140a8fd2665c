/*
 * Opens the text editor for a dimension's label at its text position, rotated to its text angle,
 * centred, in its font; the edited string is written back to Text through the callback.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;

  [DesignTimeBehaviour(typeof(FloorPlanDimensionBase))]
  public class FloorPlanDimensionBaseDesignTimeBehaviour : DesignTimeBehaviour<FloorPlanDimensionBase>
  {
    public override void ShowEditor(FloorPlanDimensionBase element, string startText)
    {
      var textEditorExecutor = this.Container.Resolve<ITextEditorExecutor>();

      string text = element.Text;
      // A startText that is not blank replaces the current text, and the edit is then reported as
      // new rather than existing.
      bool isExisting = true;
      if (!string.IsNullOrWhiteSpace(startText))
      {
        text = startText;
        isExisting = false;
      }

      textEditorExecutor.EditText
      (
        text,
        element.TextPosition,
        element.GetTextAngle(),
        Vector2D.Empty,
        new Vector2D(0.5, 0.5),
        TextAlign.Center,
        element.GetFont(),
        isExisting,
        t => element.Text = t
      );
    }
  }
}
