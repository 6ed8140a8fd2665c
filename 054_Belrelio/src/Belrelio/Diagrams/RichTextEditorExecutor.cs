/*
 * Shows an in-place text editor over a diagram and reports the edited text back, either through a
 * returned task or through a callback. Each call to an `EditText` overload builds a fresh `Editor`
 * on the canvas returned by the supplied factory. The editor stacks a rotated `Canvas`, a `Grid`
 * and a `TextBox`, places them from the parameter type, focuses the box and waits. Losing focus or
 * pressing Ctrl+Enter commits the text, and Escape cancels it. Each of these ends the edit by
 * clearing the whole editor layer.
 */
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Xaml;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Key = Avalonia.Input.Key;
using System;
using System.Threading.Tasks;
using Vector2D = Belrelio.Vector2D;

namespace Belrelio.Diagrams
{
    public class RichTextEditorExecutor : IRichTextEditorExecutor, ITextEditorExecutor
    {
        /// <summary>
        /// Single-use editing session. Fields are filled by `EditText` or `EditTextAsync`, and
        /// `InitState` must run before `ApplyParameters` and `HookEvents` because both dereference
        /// `textBox` and `internalContainer`.
        /// </summary>
        private class Editor
        {
            private IContainer container;
            private RichTextEditorParameters parameters;
            /// <summary>
            /// Completed only in task mode; `TrySetResult` makes any completion after the first a
            /// no-op.
            /// </summary>
            private TaskCompletionSource<RichTextEditorResult> taskSource;
            /// <summary>
            /// When non-null, the session is in callback mode and `taskSource` is never completed.
            /// </summary>
            private Action<string> setResult;
            private Grid? internalContainer;
            private TextBox? textBox;
            private Canvas editorLayer;
            /// <summary>
            /// True from `InitState` until the first commit or cancel; guards against a second
            /// commit from `LostFocus`.
            /// </summary>
            private bool isActive;
            public Editor(DesignerModel model, Canvas canvas)
            {
                Model = model;
                this.editorLayer = canvas;
            }
            private void InitState()
            {
                taskSource = new TaskCompletionSource<RichTextEditorResult>();
                internalContainer = new Grid();
                textBox = new TextBox();
                isActive = true;
            }
            public DesignerModel Model { get; private set; }
            private void ApplyParameters()
            {
                // Bounded mode: the `Grid` gets a fixed size and position, so the text wraps and
                // aligns inside that rectangle in the rotated local frame.
                if (parameters is BoundedRichTextEditorParameters boundedParameters)
                {
                    Prepare(boundedParameters.Text, boundedParameters.Translate, boundedParameters.Angle, boundedParameters.VerticalAlignment, boundedParameters.TextAlign, boundedParameters.Font, boundedParameters.TextFormat, boundedParameters.SelectAll);

                    var bounds = boundedParameters.Bounds;

                    // Negative sizes are clamped to zero, so an inverted rectangle yields an empty
                    // box instead of a negative size.
                    if (bounds.Width < 0)
                    {
                        bounds.Width = 0;
                    }

                    if (bounds.Height < 0)
                    {
                        bounds.Height = 0;
                    }

                    internalContainer.Width = bounds.Width;
                    internalContainer.Height = bounds.Height;

                    // These coordinates are relative to the rotated container placed at
                    // `Translate`, not to the editor layer.
                    Canvas.SetLeft(internalContainer, bounds.X);
                    Canvas.SetTop(internalContainer, bounds.Y);
                }

                // Positioned mode: the `Grid` has no fixed size, so the box grows with its
                // content. The box is placed so that the point given by `TextPivot` on the box
                // sits at `TextPosition`.
                if (parameters is PositionedRichTextEditorParameters p)
                {
                    Prepare(parameters.Text, parameters.Translate, parameters.Angle, VAlign.Center, parameters.TextAlign, parameters.Font, parameters.TextFormat, parameters.SelectAll);
                    // Recomputed on every size change because typing changes the box size and
                    // therefore the offset from the pivot.
                    textBox.SizeChanged += (object o, SizeChangedEventArgs e) =>
                    {
                        var size = new Vector2D(textBox.Bounds.Width, textBox.Bounds.Height);

                        var v = p.TextPosition - size.MultiplyComponents(p.TextPivot);

                        Canvas.SetLeft(internalContainer, v.X);
                        Canvas.SetTop(internalContainer, v.Y);
                    };
                }
            }
            private void HookEvents()
            {
                // isActive makes commit happen once; the key handlers clear it before their Clear,
                // which removes focus and would otherwise fire LostFocus again.
                textBox.LostFocus += (object o, FocusChangedEventArgs e) =>
                {
                    if (isActive)
                    {
                        SetResult();

                        editorLayer.Children.Clear();
                        isActive = false;
                    }
                };

                // Tunnel routing delivers the key before the bubbling phase in which the TextBox
                // processes it. Marking Escape or Ctrl+Enter handled keeps it from reaching the
                // text. Plain Enter still inserts a newline because `AcceptsReturn` is set.
                textBox.AddHandler(InputElement.KeyDownEvent, OnKeyDown, Avalonia.Interactivity.RoutingStrategies.Tunnel, handledEventsToo: false);
            }

            private void OnKeyDown(object sender, KeyEventArgs e)
            {
                // Escape reports the original text, not the typed text.
                if (e.Key == Key.Escape)
                {
                    CancelResult();

                    isActive = false;
                    editorLayer.Children.Clear();

                    e.Handled = true;
                }
                // Ctrl+Enter commits. The `HasFlag` check also accepts Ctrl combined with other
                // modifiers.
                if (e.Key == Key.Enter && e.KeyModifiers.HasFlag(KeyModifiers.Control))
                {
                    SetResult();

                    isActive = false;
                    editorLayer.Children.Clear();

                    e.Handled = true;
                }
            }
            /// <summary>
            /// Task mode: the returned task completes on focus loss, Ctrl+Enter or Escape.
            /// </summary>
            public Task<RichTextEditorResult> EditTextAsync(IContainer container, RichTextEditorParameters parameters)
            {
                this.container = container;
                this.parameters = parameters;

                InitState();
                ApplyParameters();
                HookEvents();

                return taskSource.Task;
            }
            public void EditText(IContainer container, RichTextEditorParameters parameters, Action<string> setResult)
            {
                this.container = container;
                this.parameters = parameters;
                this.setResult = setResult;

                InitState();
                ApplyParameters();
                HookEvents();
            }
            /// <summary>
            /// `TextFormat` is always reported as null; only plain text comes back.
            /// </summary>
            private void SetResult()
            {
                if (setResult != null)
                {
                    this.setResult(textBox.Text);
                }
                else
                {
                    taskSource?.TrySetResult(new RichTextEditorResult
                    {
                        Text = textBox.Text,
                        TextFormat = null
                    });
                }
            }
            /// <summary>
            /// In callback mode a cancel looks like a commit of `parameters.Text`. Only task mode
            /// marks the result `Canceled`.
            /// </summary>
            private void CancelResult()
            {
                if (setResult != null)
                {
                    this.setResult(this.parameters.Text);
                    
                }
                else
                {
                    taskSource?.TrySetResult(new RichTextEditorResult
                    {
                        Text = parameters.Text,
                        Canceled = true
                    });
                }
            }
            /// <summary>
            /// Builds the visual tree `editorLayer` → rotated `Canvas` → `internalContainer` →
            /// `textBox`, then focuses the box. The box must be in the layer before `Focus` can
            /// take effect.
            /// </summary>
            private void Prepare(string text, Vector2D location, double angle, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat, bool selectAll)
            {
                var rectContainer = CreateRectangleContainer(location, angle);

                textBox.Text = text;

                textBox.Classes.Add("TextEditor"); // Apply style here
                
                // The minimum width will be required to assign some parts to see text
                textBox.MinWidth = 10;

                textBox.Padding = new Thickness(0);
                textBox.Margin = new Thickness(0);

                // Enable multiline text wrapping
                textBox.AcceptsReturn = true;
                textBox.TextWrapping = TextWrapping.Wrap;

                // Apply font properties
                textBox.FontFamily = new FontFamily(font.FontFamily);
                textBox.FontSize = font.FontSize;
                textBox.FontWeight = font.IsBold ? FontWeight.Bold : FontWeight.Normal;
                textBox.FontStyle = font.IsItalic ? FontStyle.Italic : FontStyle.Normal;

                textBox.VerticalAlignment = XamlUtilities.ConvertToVerticalAlignment(vAlign);
                textBox.HorizontalAlignment = XamlUtilities.ConvertToHorizontalAlignment(textAlign);

                // Content is always centred vertically inside the box, whatever `vAlign` says.
                // `vAlign` only positions the box within the `Grid`.
                textBox.VerticalContentAlignment = VerticalAlignment.Center;
                textBox.TextAlignment = XamlUtilities.ConvertToTextAlignment(textAlign);

                internalContainer.Children.Add(textBox);

                rectContainer.Children.Add(internalContainer);
                editorLayer.Children.Add(rectContainer);

                // Focus and place the selection
                textBox.Focus();
                // `selectAll` selects the whole text; otherwise the caret goes to the end with no
                // selection.
                if(selectAll)
                {
                    textBox.SelectionStart = 0;
                    textBox.SelectionEnd = textBox.Text.Length;
                }
                else
                {
                    textBox.SelectionStart = textBox.Text.Length;
                    textBox.SelectionEnd = textBox.Text.Length;
                }
            }

            /// <summary>
            /// Creates a zero-size canvas at `location`, rotated by `angle` degrees about its
            /// top-left corner. Children are therefore laid out in a frame that turns around the
            /// translate point.
            /// </summary>
            private Canvas CreateRectangleContainer(Vector2D location, double angle)
            {
                var rectContainer = new Canvas();

                Canvas.SetLeft(rectContainer, location.X);
                Canvas.SetTop(rectContainer, location.Y);

                rectContainer.RenderTransformOrigin = new RelativePoint(0, 0, RelativeUnit.Relative);

                var rotation = new RotateTransform
                {
                    Angle = angle
                };

                rectContainer.RenderTransform = rotation;

                return rectContainer;
            }
        }

        /// <summary>
        /// Called again for every edit, so each session uses whatever canvas the factory returns at
        /// that moment.
        /// </summary>
        private readonly Func<Canvas> _getCanvas;
        public RichTextEditorExecutor(DesignerModel model, Func<Canvas> getCanvas)
        {
            Model = model;
            _getCanvas = getCanvas;
        }
        public DesignerModel Model { get; private set; }

        public Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
        {
            var editor = new Editor(Model, _getCanvas.Invoke());

            return editor.EditTextAsync(container, parameters);
        }

        /// <summary>
        /// Callback overload for a rectangular text area. No `TextFormat` is set, and the model's
        /// own container is used.
        /// </summary>
        public void EditText(string text, Vector2D translate, double angle, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult)
        {
            var parameters = new BoundedRichTextEditorParameters()
            {
                Text = text,
                Translate = translate,
                Angle = angle,
                Bounds = bounds,
                Font = font,
                SelectAll = selectAll,
                TextAlign = textAlign,
                VerticalAlignment = vAlign
            };

            var editor = new Editor(Model, _getCanvas.Invoke());
            
            editor.EditText(Model.Container, parameters, setResult);
        }

        /// <summary>
        /// Callback overload for text anchored at a point. The vertical alignment is fixed to
        /// centre inside `ApplyParameters`.
        /// </summary>
        public void EditText(string text, Vector2D translate, double angle, Vector2D textPosition, Vector2D textPivot, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult)
        {
            var parameters = new PositionedRichTextEditorParameters()
            {
                Text = text,
                Translate = translate,
                Angle = angle,
                TextPosition = textPosition,
                TextPivot = textPivot,
                Font = font,
                SelectAll = selectAll,
                TextAlign = textAlign
            };

            var editor = new Editor(Model, _getCanvas.Invoke());

            editor.EditText(Model.Container, parameters, setResult);
        }
    }
}
