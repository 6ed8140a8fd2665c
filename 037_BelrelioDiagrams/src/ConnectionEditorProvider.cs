/*
 * Shows a text box for editing a connection's label, positioned over the label. A non-empty text
 * argument is written to the element before the editor is built, and whether it was given is
 * passed on to CreateTextBox.
 */
using Belrelio;
using System.Windows;
using Belrelio.Drawing;
using System.Windows.Controls;

namespace Belrelio.Diagrams
{
    [InplaceEditorProvider(typeof(Connection))]
    public class ConnectionEditorProvider : TextInplaceEditorProviderBase<Connection>
    {
        public override FrameworkElement CreateEditor(Connection element, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }

            return CreatePageContainer(CreateTextBox(element, !string.IsNullOrEmpty(text)));
        }

        protected override void UpdateTextBoxPosition(Connection element, Grid textBoxContainer, TextBox textBox)
        {
            Vector2D position = element.TextPosition;
            Vector2D bounds = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);
            // Places the box so its pivot lands on TextPosition. With TextPosition (100, 50), a
            // box of 80×20 and pivot (0.5, 0.5), the top-left is (60, 40).
            position -= bounds.MultiplyComponents(element.TextPivotPosition);

            textBoxContainer.SetValue(Canvas.LeftProperty, position.X);
            textBoxContainer.SetValue(Canvas.TopProperty, position.Y);

            // In WPF a NaN Width or Height means auto-size, so the container fits the text box.
            textBoxContainer.Width = double.NaN;
            textBoxContainer.Height = double.NaN;

            textBox.VerticalAlignment = VerticalAlignment.Center;
            textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBox.TextAlignment = TextAlignment.Center;
        }
    }
}
