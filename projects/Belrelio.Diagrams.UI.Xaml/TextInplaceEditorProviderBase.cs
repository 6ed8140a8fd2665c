using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Base of the in-place text editors: a text box bound two way to the element's Text, held in a grid that
    /// subclasses place (UpdateTextBoxPosition) on a canvas in page coordinates, or in the coordinates of a
    /// rectangle element (CreateRectangleContainer).
    /// </summary>
    public abstract class TextInplaceEditorProviderBase<T> : InplaceEditorProvider<T>
    {
        public override bool GetSupportEditor(T element)
        {
            return true;
        }

        /// <summary>
        /// Places the text box container; called again whenever the text box changes size.
        /// </summary>
        protected virtual void UpdateTextBoxPosition(T element, Grid textBoxContainer, TextBox textBox)
        {
        }

        /// <summary>
        /// A text box on the element's Text; with hasText (editing began with typed text) the caret goes to the
        /// end, otherwise the whole text is selected.
        /// </summary>
        protected FrameworkElement CreateTextBox(T element, bool hasText)
        {
            var textBox = new TextBox { AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, MinWidth = 20 };
            textBox.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = element, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var textBoxContainer = new Grid();
            textBoxContainer.Children.Add(textBox);
            textBox.SizeChanged += (s, e) => UpdateTextBoxPosition(element, textBoxContainer, textBox);
            textBox.Loaded += (s, e) =>
            {
                UpdateTextBoxPosition(element, textBoxContainer, textBox);
                textBox.Focus();
                if (hasText)
                    textBox.CaretIndex = textBox.Text.Length;
                else
                    textBox.SelectAll();
            };
            return textBoxContainer;
        }

        /// <summary>
        /// A canvas in the rectangle's own coordinates (rotated by Rotation, moved to Location).
        /// </summary>
        protected FrameworkElement CreateRectangleContainer(RectangleBase element, FrameworkElement content)
        {
            var transform = element.GetTransform();
            var canvas = new Canvas
            {
                RenderTransform = new MatrixTransform(transform.M00, transform.M10, transform.M01, transform.M11, transform.M02, transform.M12)
            };
            canvas.Children.Add(content);
            return canvas;
        }

        /// <summary>
        /// The editor's root: a grid holding a canvas in page coordinates.
        /// </summary>
        protected Grid CreatePageContainer(FrameworkElement content)
        {
            var canvas = new Canvas();
            canvas.Children.Add(content);
            var pageContainer = new Grid();
            pageContainer.Children.Add(canvas);
            return pageContainer;
        }
    }
}
