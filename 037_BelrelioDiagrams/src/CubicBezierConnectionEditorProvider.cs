using Belrelio.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Diagrams
{
    [InplaceEditorProvider(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionEditorProvider : TextInplaceEditorProviderBase<CubicBezierConnection>
    {
        /// <summary>
        /// Non-empty text, such as a typed key that opened the editor, replaces the connection's
        /// text before the box is built.
        /// </summary>
        public override FrameworkElement CreateEditor(CubicBezierConnection element, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }
            return CreatePageContainer(CreateTextBox(element, !string.IsNullOrEmpty(text)));
        }

        protected override void UpdateTextBoxPosition(CubicBezierConnection element, Grid textBoxContainer, TextBox textBox)
        {
            var p = element.TextPosition;

            var size = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);

            // Centres the box on TextPosition: an 80×20 box at (200, 100) gets left 160 and top
            // 90.
            var r = p - size.MultiplyComponents(new Vector2D(0.5, 0.5));

            Canvas.SetLeft(textBoxContainer, r.X);
            Canvas.SetTop(textBoxContainer, r.Y);
            // NaN lets the container size itself to the text box instead of keeping a fixed size.
            textBoxContainer.Width = double.NaN;
            textBoxContainer.Height = double.NaN;
            textBox.VerticalAlignment = VerticalAlignment.Center;
            textBox.HorizontalAlignment = HorizontalAlignment.Center;
            textBox.TextAlignment = TextAlignment.Center;
        }
    }
}
