/*
 * Edits diagram text in place with a plain WPF TextBox on the active document's text editor layer
 * and returns the outcome as a Task. Each EditText call creates a new Editor, so state is never
 * shared between two edits. The Editor runs InitState, then ApplyParameters, then HookEvents, in
 * that order, because each step uses the controls and fields set up by the one before it. The task
 * completes when focus leaves the box or Ctrl+Enter is pressed, giving the typed text. It also
 * completes on Escape, which marks the edit canceled and returns the original text.
 */
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using ActiproSoftware.Windows.Controls.Docking;

namespace Belrelio.Diagrams
{
    public class RichTextEditorExecutorMock : IRichTextEditorExecutor
    {
        public RichTextEditorExecutorMock(DesignerModel model, DockSite dockSite)
        {
            Model = model;
            DockSite = dockSite;
        }

        public DesignerModel Model { get; private set; }

        public DockSite DockSite { get; private set; }

        public Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
        {
            // A new Editor per call gives each edit its own TaskCompletionSource and controls, so
            // a new edit cannot complete an older task.
            Editor editor = new Editor(Model, DockSite);
            return editor.EditText(container, parameters);
        }

        /// <summary>
        /// One Editor serves exactly one edit session and is not reused after its task completes.
        /// </summary>
        class Editor
        {
            public Editor(DesignerModel model, DockSite dockSite)
            {
                Model = model;
                DockSite = dockSite;
            }

            public DesignerModel Model { get; private set; }

            public DockSite DockSite { get; private set; }

            TaskCompletionSource<RichTextEditorResult> taskSource;            

            Grid internalContainer;
            TextBox textBox;
            Canvas editorLayer;
            /// <summary>
            /// isActive is set in InitState and cleared when a key ends the edit, and LostFocus
            /// only completes the task while it is still true.
            /// </summary>
            bool isActive;

            private void InitState()
            {
                taskSource = new TaskCompletionSource<RichTextEditorResult>();
                internalContainer = new Grid();
                textBox = new TextBox();
                
                // This requires the dock site's active window to be a ContentControl whose Content
                // is a DocumentControl; otherwise the next line throws.
                DocumentControl documentControl = (DockSite.ActiveWindow as ContentControl).Content as DocumentControl;
                editorLayer = documentControl.ViewSurface.TextEditorLayer;
                isActive = true;
            }

            private void ApplyParameters()
            {                
                // Bounded parameters put the text box in a fixed rectangle and center it there;
                // positioned parameters instead place it by a pivot point as its size changes.
                if (parameters is BoundedRichTextEditorParameters parameters2)
                {
                    Prepare(parameters2.Text, parameters2.Translate, parameters2.Angle, parameters2.VerticalAlignment, parameters2.TextAlign,
                        parameters2.Font, parameters2.TextFormat, parameters2.SelectAll);
                    var rect = parameters2.Bounds;
                    // A negative bound is clamped to zero, so a Bounds width of -5 gives a
                    // zero-width container rather than an invalid WPF size.
                    if (rect.Width < 0)
                        rect.Width = 0;
                    if (rect.Height < 0)
                        rect.Height = 0;
                    internalContainer.Width = rect.Width;
                    internalContainer.Height = rect.Height;
                    Canvas.SetLeft(internalContainer, rect.X);
                    Canvas.SetTop(internalContainer, rect.Y);
                    textBox.VerticalAlignment = VerticalAlignment.Center;
                    textBox.HorizontalAlignment = HorizontalAlignment.Center;
                }
                if (parameters is PositionedRichTextEditorParameters parameters3)
                {
                    Prepare(parameters.Text, parameters.Translate, parameters.Angle, VAlign.Top, parameters.TextAlign,
                        parameters.Font, parameters.TextFormat, parameters.SelectAll);
                    // The location depends on the box's actual size, which is only known after
                    // layout, so it is recomputed whenever the size changes. The box size,
                    // weighted by TextPivot, is subtracted from TextPosition, so the pivot point
                    // of the box stays on TextPosition while the user types.
                    textBox.SizeChanged += (e, p) =>
                    {
                        Vector2D size = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);
                        Vector2D location = parameters3.TextPosition - size.MultiplyComponents(parameters3.TextPivot);
                        Canvas.SetLeft(internalContainer, location.X);
                        Canvas.SetTop(internalContainer, location.Y);

                    };
                }
            }

            private void HookEvents()
            {
                // Losing focus commits the typed text; this is the usual way an edit ends when the
                // user clicks elsewhere.
                textBox.LostFocus += (e, p) =>
                {
                    if (isActive)
                    {
                        SetResult();
                        editorLayer.Children.Clear();
                        isActive = false;
                    }
                };
                textBox.KeyDown += (object sender, KeyEventArgs e) =>
                {
                    if (e.Key == Key.Escape)
                    {
                        editorLayer.Children.Clear();
                        // A cancel returns the original parameter text with Canceled set, so
                        // callers can keep the old value.
                        taskSource.SetResult(new RichTextEditorResult { Text = parameters.Text, Canceled = true });
                        isActive = false;
                        e.Handled = true;
                    }
                    // Plain Return inserts a new line because AcceptsReturn is on, so Ctrl+Enter
                    // is the key that commits.
                    if (e.Key == Key.Return && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        editorLayer.Children.Clear();
                        SetResult();
                        isActive = false;
                        // Marking the key as handled stops the Return from reaching the text box
                        // as a new line, and stops Escape from reaching other handlers.
                        e.Handled = true;
                    }
                };
            }

            RichTextEditorParameters parameters;
            IContainer container;

            public Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
            {
                this.container = container;
                this.parameters = parameters;

                InitState();
                ApplyParameters();                
                HookEvents();
                return taskSource.Task;
            }

            private void SetResult()
            {
                // TextFormat is always null in the result, so only the plain text comes back from
                // this editor.
                taskSource.SetResult(new RichTextEditorResult { Text = textBox.Text, TextFormat = null });
            }

            private void Prepare(string text, Vector2D location, double angle, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat, bool selectAll)
            {
                // The text box sits in internalContainer inside a rotated canvas, so position and
                // rotation come from the outer canvas and the size comes from the inner one.
                Canvas rectContainer = CreateRectangleContainer(location, angle);
                textBox.Text = text;
                textBox.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
                textBox.BorderThickness = new Thickness(1);
                textBox.Padding = new Thickness(0);
                textBox.Margin = new Thickness(0);
                textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                textBox.AcceptsReturn = true;
                textBox.TextWrapping = TextWrapping.Wrap;
                textBox.FontFamily = new FontFamily(font.FontFamily);
                textBox.FontSize = font.FontSize;
                textBox.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;
                textBox.FontStyle = font.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                textBox.VerticalContentAlignment = XamlUtilities.ConvertToVerticalAlignment(vAlign);
                textBox.TextAlignment = XamlUtilities.ConvertToTextAlignment(textAlign);
                // The controls are attached to the editor layer before Focus is called, because an
                // element that is not in the visual tree cannot take focus.
                internalContainer.Children.Add(textBox);
                rectContainer.Children.Add(internalContainer);
                editorLayer.Children.Add(rectContainer);
                textBox.Focus();
                // With selectAll the whole text is selected for replacement; otherwise the caret
                // goes to the end, so for "abc" SelectionStart becomes 3 with length 0.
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
            }


            private Canvas CreateRectangleContainer(Vector2D location, double angle)
            {
                var container = new Canvas();
                Canvas.SetLeft(container, location.X);
                Canvas.SetTop(container, location.Y);
                // Rotation is around the canvas's top-left corner, which is also the point placed
                // at location, so the text turns around its anchor.
                container.RenderTransformOrigin = new System.Windows.Point(0, 0);
                RotateTransform transform = new RotateTransform();
                transform.Angle = angle;
                container.RenderTransform = transform;                
                return container;

            }

        }

    }
}
