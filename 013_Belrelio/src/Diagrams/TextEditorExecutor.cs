/*
 * Shows an in-place plain-text editor over the active document's text editor layer and reports the
 * edited text through a callback. Both EditText overloads call PrepareEditText, which builds a
 * TextBox in a Grid in a rotated Canvas, focuses it and attaches the handlers. Each overload then
 * places the Grid either in fixed bounds or at a pivot that follows the box's size. Leaving the
 * box or pressing Ctrl+Enter passes the text to setResult, while Escape removes the editor without
 * calling it. Each of these ending paths clears every child of the editor layer.
 */
namespace Belrelio.Diagrams
{
    using Belrelio;
    using Belrelio.Diagrams.UI;
    using Belrelio.Drawing;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class TextEditorExecutor : ITextEditorExecutor
    {
        public TextEditorExecutor(DesignerModel model, ActiproSoftware.Windows.Controls.Docking.DockSite dockSite)
        {
            this.Model = model;
            this.DockSite = dockSite;
        }

        public DesignerModel Model { get; private set; }

        public ActiproSoftware.Windows.Controls.Docking.DockSite DockSite { get; private set; }

        /// <summary>
        /// The Grid and TextBox are handed back through out parameters, so the calling overload can
        /// size and place them after the shared setup.
        /// </summary>
        void PrepareEditText(string text, Vector2D location, double angle, VAlign vAlign, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult, out Grid internalContainer, out TextBox textBox)
        {
            var documentControl = DockSite.ActiveWindow.Content as DocumentControl;            
            var editorLayer = documentControl.ViewSurface.TextEditorLayer;
            
            var rectangleContainer = this.CreateRectangleContainer(location, angle);
            internalContainer = new Grid();
            textBox = new TextBox();
            // The handlers below capture this local, because a lambda cannot use an out parameter.
            var editorTextBox = textBox;

            textBox.Text = text;
            textBox.BorderBrush = new SolidColorBrush(Colors.Yellow);
            textBox.BorderThickness = new Thickness(1);
            textBox.Padding = new Thickness(0);
            textBox.Margin = new Thickness(0);
            textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            textBox.AcceptsReturn = true;
            // Unlike the rich editor, lines here wrap within the box width.
            textBox.TextWrapping = System.Windows.TextWrapping.Wrap;

            textBox.FontFamily = new FontFamily(font.FontFamily);
            textBox.FontSize = font.FontSize;
            textBox.FontWeight = font.IsBold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
            textBox.FontStyle = font.IsItalic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            textBox.VerticalContentAlignment = XamlUtilities.ConvertToVerticalAlignment(vAlign);
            textBox.TextAlignment = XamlUtilities.ConvertToTextAlignment(textAlign);

            internalContainer.Children.Add(textBox);

            rectangleContainer.Children.Add(internalContainer);

            editorLayer.Children.Add(rectangleContainer);

            textBox.Focus();

            if (selectAll)
            {
                textBox.SelectionStart = 0;
                textBox.SelectionLength = textBox.Text.Length;
            }
            else
            {
                textBox.SelectionStart = textBox.Text.Length;
                textBox.SelectionLength = 0;
            }

            // Shared by the two handlers below. LostFocus commits only while it is true, and each
            // key path clears it.
            bool isActive = true;

            textBox.LostFocus += (e, p) =>
            {
                if (isActive)
                {
                    setResult(editorTextBox.Text);
                    editorLayer.Children.Clear();
                    isActive = false;
                }
            };

            textBox.KeyDown += (sender, e) =>
            {
                // Escape cancels by never calling setResult, so the caller gets no callback for
                // that session.
                if (e.Key == Key.Escape)
                {
                    editorLayer.Children.Clear();                    
                    isActive = false;
                    e.Handled = true;
                }

                // Ctrl+Enter commits, while a plain Enter stays a line break because AcceptsReturn
                // is set. Handled keeps the Ctrl+Enter keystroke out of the text.
                if (e.Key == Key.Return && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                {
                    editorLayer.Children.Clear();
                    setResult(editorTextBox.Text);
                    isActive = false;
                    e.Handled = true;
                }
            };
        }

        public void EditText(string text, Vector2D location, double angle, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult)
        {
            this.PrepareEditText(text, location, angle, vAlign, textAlign, font, selectAll, setResult, out var internalContainer, out var textBox);

            // Negative sizes are clamped to zero before they become the Grid's size, since WPF
            // rejects a negative Width or Height. A width of -3, for example, becomes 0.
            if(bounds.Width < 0)
            {
                bounds.Width = 0;
            }
            if(bounds.Height < 0)
            {
                bounds.Height = 0;
            }

            internalContainer.Width = bounds.Width;
            internalContainer.Height = bounds.Height;

            Canvas.SetLeft(internalContainer, bounds.X);
            Canvas.SetTop(internalContainer, bounds.Y);

            textBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        }

        /// <summary>
        /// Vertical alignment is fixed to top. The SizeChanged handler keeps the point at
        /// textPivot, taken as a fraction of the box size, on textPosition. A pivot of (0, 0) pins
        /// the top-left corner and (1, 1) pins the bottom-right.
        /// </summary>
        public void EditText(string text, Vector2D location, double angle, Vector2D textPosition, Vector2D textPivot, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult)
        {
            this.PrepareEditText(text, location, angle, VAlign.Top, textAlign, font, selectAll, setResult, out var internalContainer, out var textBox);
            textBox.SizeChanged += (e, p) =>
            {
                var currentSize = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);
                var pivotOffset = textPosition - currentSize.MultiplyComponents(textPivot);
                Canvas.SetLeft(internalContainer, pivotOffset.X);
                Canvas.SetTop(internalContainer, pivotOffset.Y);
            };
        }

        /// <summary>
        /// Positioned at location and rotated by angle degrees about its top-left corner, so the
        /// Grid offsets run along the rotated axes.
        /// </summary>
        private Canvas CreateRectangleContainer(Vector2D location, double angle)
        {
            var rectangleContainer = new Canvas();
            Canvas.SetLeft(rectangleContainer, location.X);
            Canvas.SetTop(rectangleContainer, location.Y);
            rectangleContainer.RenderTransformOrigin = new System.Windows.Point(0d, 0d);
            var rotate = new System.Windows.Media.RotateTransform() { Angle = angle };

            rectangleContainer.RenderTransform = rotate;

            return rectangleContainer;
        }

    }
}
