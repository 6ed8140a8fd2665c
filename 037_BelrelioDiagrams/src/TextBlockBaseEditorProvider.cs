/*
 * Builds the in-place text editor for text blocks and positions its text box within the element.
 * Non-empty initial text is written to the element first, and whether text was given is passed on
 * to CreateTextBox. In Auto placement the box fills the element minus its text margins and takes
 * the element's alignment. Otherwise it sizes to its content, centred, at the text anchor.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [InplaceEditorProvider(typeof(TextBlockBase))]
  public class TextBlockBaseEditorProvider : TextInplaceEditorProviderBase<TextBlockBase>
  {
    public override FrameworkElement CreateEditor(TextBlockBase element, string text)
    {
      if (!string.IsNullOrEmpty(text)) element.Text = text;
      return CreatePageContainer(CreateRectangleContainer(element, CreateTextBox(element, !string.IsNullOrEmpty(text))));
    }

    protected override void UpdateTextBoxPosition(TextBlockBase element, Grid textBoxContainer, TextBox textBox)
    {
      if (element.TextPlacement == TextPlacement.Auto)
      {
        textBox.VerticalAlignment = DrawingUtilities.ConvertToVerticalAlignment(element.VerticalAlignment);
        textBox.HorizontalAlignment = DrawingUtilities.ConvertToHorizontalAlignment(element.TextAlignment);
        textBox.TextAlignment = DrawingUtilities.ConvertToTextAlignment(element.TextAlignment);
        Rectangle2D bounds = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
        // Margins larger than the element would give negative sizes, so width and height are
        // floored at zero.
        if (bounds.Width < 0) bounds.Width = 0;
        if (bounds.Height < 0) bounds.Height = 0;
        Canvas.SetLeft(textBoxContainer, bounds.X);
        Canvas.SetTop(textBoxContainer, bounds.Y);
        textBoxContainer.Width = bounds.Width;
        textBoxContainer.Height = bounds.Height;
      }
      else
      {
        Vector2D textPosition = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
        Vector2D textBoxSize = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);
        // Example: size (100, 50), relative position (0.5, 1), displacement (0, 5), box size (40,
        // 20) and pivot (0.5, 0) give anchor (50, 55) and top-left (30, 55).
        Vector2D position = textPosition - textBoxSize.MultiplyComponents(element.TextPivotPosition);
        Canvas.SetLeft(textBoxContainer, position.X);
        Canvas.SetTop(textBoxContainer, position.Y);
        // NaN width and height let the container size itself to the text box rather than to the
        // element.
        textBoxContainer.Width = double.NaN;
        textBoxContainer.Height = double.NaN;
        textBox.VerticalAlignment = VerticalAlignment.Center;
        textBox.HorizontalAlignment = HorizontalAlignment.Center;
        textBox.TextAlignment = TextAlignment.Center;
      }
    }
  }
}
