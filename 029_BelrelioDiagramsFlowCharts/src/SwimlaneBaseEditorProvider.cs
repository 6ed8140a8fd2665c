/*
 * Creates the in-place text editor for a swimlane and keeps its text box matched to the swimlane's
 * text area. CreateEditor stores any non-empty starting text on the element, then nests a text box
 * inside a rectangle container and a page container. UpdateTextBoxPosition copies the alignment
 * settings. For vertical swimlanes it also rotates the container by -90 degrees and swaps the
 * width and height of the text bounds.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;
using System.Windows;
using Belrelio.Drawing.Transformers;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
    /// Represents a text inplace editor provider for SwimlaneBase.
	/// </summary>
    [InplaceEditorProvider(typeof(SwimlaneBase))]
    public class SwimlaneBaseEditorProvider : TextInplaceEditorProviderBase<SwimlaneBase>
    {
        public override FrameworkElement CreateEditor(SwimlaneBase element, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }
            // The second argument tells CreateTextBox whether starting text was supplied.
            return CreatePageContainer(CreateRectangleContainer(element, CreateTextBox(element, !string.IsNullOrEmpty(text))));
        }

        protected override void UpdateTextBoxPosition(SwimlaneBase element, Grid textBoxContainer, TextBox textBox)
        {
            textBox.VerticalAlignment = DrawingUtilities.ConvertToVerticalAlignment(element.VerticalAlignment);
            textBox.HorizontalAlignment = DrawingUtilities.ConvertToHorizontalAlignment(element.TextAlignment);
            textBox.TextAlignment = DrawingUtilities.ConvertToTextAlignment(element.TextAlignment);

            var textBounds = element.TextBounds;

            // An existing CompositeTransform is reused; otherwise a new one is installed, and the
            // value of the assignment is cast back.
            var transform = textBoxContainer.RenderTransform as CompositeTransform ?? (CompositeTransform)(textBoxContainer.RenderTransform = new CompositeTransform());
            var bounds = textBounds;
            if (element.Orientation == SwimlaneOrientation.Vertical)
            {
                transform.TranslateX = 0;
                transform.TranslateY = 0;
                transform.Rotation = -90;
                var newLocation = textBounds.Location;
                // Example: text bounds at (10, 20) sized 30 by 100 become a box at (10, 120) sized
                // 100 by 30. If that box turns -90 degrees about its top-left corner, it covers x
                // 10 to 40 and y 20 to 120, the original area again.
                bounds = new Rectangle2D(new Vector2D(newLocation.X, textBounds.Location.Y + textBounds.Size.Y), new Vector2D(textBounds.Size.Y, textBounds.Size.X));
            }
            else
            {
                // The reused transform may carry an earlier rotation, so horizontal swimlanes
                // reset it explicitly.
                transform.TranslateX = 0;
                transform.TranslateY = 0;
                transform.Rotation = 0;
            }

            Canvas.SetLeft(textBoxContainer, bounds.X);
            Canvas.SetTop(textBoxContainer, bounds.Y);
            textBoxContainer.Width = bounds.Width;
            textBoxContainer.Height = bounds.Height;
        }
    }
}
