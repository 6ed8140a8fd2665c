/*
 * Opens an in-place text editor for dimension elements and keeps its box over the dimension's
 * label. CreateEditor seeds the element's text when some is given and wraps a text box in a page
 * container. UpdateTextBoxPosition places and rotates that container from the element's text
 * position, pivot and angle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [InplaceEditorProvider(typeof (FloorPlanDimensionBase))]
    public class FloorPlanDimensionBaseEditorProvider : TextInplaceEditorProviderBase<FloorPlanDimensionBase>
    {
        public override FrameworkElement CreateEditor(FloorPlanDimensionBase element, string text)
        {
            // Only non-empty typed text replaces the element's text, and the same test is passed
            // on to CreateTextBox.
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }

            return CreatePageContainer(CreateTextBox(element, !string.IsNullOrEmpty(text)));
        }

        protected override void UpdateTextBoxPosition(FloorPlanDimensionBase element, Grid textBoxContainer, TextBox textBox)
        {
            var position = element.TextPosition;
            var size = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);
            // The pivot is a fraction of the box size, so subtracting size times pivot puts the
            // pivot on TextPosition; e.g. pivot (0.5, 1) and a 100x20 box shift the corner by
            // (-50, -20).
            var paramPosition = position - size.MultiplyComponents(element.TextPivot);
            (textBoxContainer.RenderTransform as CompositeTransform ?? (CompositeTransform) (textBoxContainer.RenderTransform = new CompositeTransform())).Rotation = element.GetTextAngle();
            textBoxContainer.RenderTransformOrigin = (Point) element.TextPivot;
            Canvas.SetLeft(textBoxContainer, paramPosition.X);
            Canvas.SetTop(textBoxContainer, paramPosition.Y);
            // NaN lets the container size itself to the text box.
            textBoxContainer.Width = double.NaN;
            textBoxContainer.Height = double.NaN;
            // Alignments come from the same pivot fractions as the offset above.
            textBox.VerticalAlignment = DrawingUtilities.ConvertToVerticalAlignment(element.TextPivot.Y);
            textBox.HorizontalAlignment = DrawingUtilities.ConvertToHorizontalAlignment(element.TextPivot.X);
            textBox.TextAlignment = DrawingUtilities.ConvertToTextAlignment(element.TextPivot.X);
        }
    }
}
