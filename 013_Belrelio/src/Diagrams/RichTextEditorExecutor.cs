/*
 * Shows an in-place rich-text editor over the active document's text editor layer and returns the
 * outcome as a task. Each EditText call builds a fresh Editor, which creates a RichTextBox inside
 * a Grid inside a rotated Canvas, fills it from the parameters and attaches key and focus
 * handlers. The task completes when the box loses focus or Ctrl+Enter is pressed, with the edited
 * text and run formatting. It also completes when Escape is pressed, with the original text and
 * Canceled set. Each of these ending paths clears every child of the editor layer.
 */
namespace Belrelio.Diagrams
{
    using Belrelio.Diagrams.UI;
    using Belrelio.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    public class RichTextEditorExecutor : IRichTextEditorExecutor
    {
        public RichTextEditorExecutor(DesignerModel model, ActiproSoftware.Windows.Controls.Docking.DockSite dockSite)
        {
            this.Model = model;
            this.DockSite = dockSite;
        }

        public DesignerModel Model { get; private set; }

        public ActiproSoftware.Windows.Controls.Docking.DockSite DockSite { get; private set; }

        public Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
        {
            // A new Editor per call keeps each session's task, controls and isActive flag separate
            // from any earlier session.
            return new Editor(this.Model, this.DockSite).EditText(container, parameters);
        }

        class Editor
        {
            IContainer container;
            RichTextEditorParameters parameters;
            TaskCompletionSource<RichTextEditorResult> taskSource;
            Grid internalContainer;
            RichTextBox textBox;
            Canvas editorLayer;
            /// <summary>
            /// True from InitState until an ending handler runs. LostFocus commits only while it is
            /// true, and the Escape and Ctrl+Enter paths clear it after ending the session.
            /// </summary>
            bool isActive;

            public Editor(DesignerModel model, ActiproSoftware.Windows.Controls.Docking.DockSite dockSite)
            {
                this.Model = model;
                this.DockSite = dockSite;
            }

            public DesignerModel Model { get; private set; }

            public ActiproSoftware.Windows.Controls.Docking.DockSite DockSite { get; private set; }

            private void InitState()
            {                
                taskSource = new TaskCompletionSource<RichTextEditorResult>();

                this.internalContainer = new Grid();
                this.textBox = new RichTextBox();

                // The layer comes from whichever docking window is active when editing starts, so
                // the overlay appears on that document's view surface.
                var documentControl = DockSite.ActiveWindow.Content as DocumentControl;
                this.editorLayer = documentControl.ViewSurface.TextEditorLayer;
                this.isActive = true;
            }

            /// <summary>
            /// Two parameter shapes are handled. Bounded parameters put the box in a fixed
            /// rectangle and centre it there. Positioned parameters let the box size itself and
            /// keep a pivot point of the box on TextPosition.
            /// </summary>
            private void ApplyParameters()
            {
                if (parameters is BoundedRichTextEditorParameters boundedParameters)
                {
                    this.Prepare(
                        boundedParameters.Text,                        
                        boundedParameters.Translate,
                        boundedParameters.Angle,
                        boundedParameters.VerticalAlignment,
                        boundedParameters.TextAlign,
                        boundedParameters.Font,
                        boundedParameters.TextFormat,
                        boundedParameters.SelectAll);

                    // Negative sizes are clamped to zero before they become the Grid's size,
                    // because WPF rejects a negative Width or Height. For example, bounds of width
                    // -5 and height 20 give a 0 by 20 container.
                    var textBounds = boundedParameters.Bounds;
                    if (textBounds.Width < 0)
                    {
                        textBounds.Width = 0;
                    }
                    if (textBounds.Height < 0)
                    {
                        textBounds.Height = 0;
                    }
                    this.internalContainer.Width = textBounds.Width;
                    this.internalContainer.Height = textBounds.Height;
                    // X and Y are offsets inside the rotated rectangle container, so they are
                    // measured along the rotated axes from the location.
                    Canvas.SetLeft(this.internalContainer, textBounds.X);
                    Canvas.SetTop(this.internalContainer, textBounds.Y);

                    this.textBox.VerticalAlignment = VerticalAlignment.Center;
                    this.textBox.HorizontalAlignment = HorizontalAlignment.Center;
                }

                if (parameters is PositionedRichTextEditorParameters positionedRichTextParameters)
                {
                    // The positioned case always uses top vertical alignment, whatever the
                    // parameters hold.
                    this.Prepare(
                        parameters.Text,
                        parameters.Translate,
                        parameters.Angle,
                        VAlign.Top,
                        parameters.TextAlign,
                        parameters.Font,
                        parameters.TextFormat,
                        parameters.SelectAll);

                    // Repositions on every size change, so the pivot stays fixed while typing
                    // grows the box. With TextPosition (100, 50), TextPivot (0.5, 1) and a box of
                    // 80 by 20, the container moves to (60, 30), which puts the bottom centre of
                    // the box at (100, 50).
                    this.textBox.SizeChanged += (e, p) =>
                    {
                        var currentSize = new Vector2D(this.textBox.ActualWidth, this.textBox.ActualHeight);
                        var pivotOffset = positionedRichTextParameters.TextPosition - currentSize.MultiplyComponents(positionedRichTextParameters.TextPivot);
                        Canvas.SetLeft(this.internalContainer, pivotOffset.X);
                        Canvas.SetTop(this.internalContainer, pivotOffset.Y);
                    };
                }
            }

            /// <summary>
            /// The handlers read the session fields, so this has to run after InitState has created
            /// the text box and task source.
            /// </summary>
            private void HookEvents()
            {
                this.textBox.LostFocus += (e, p) =>
                {
                    if(isActive == true)
                    {
                        SetResult();
                        this.editorLayer.Children.Clear();
                        this.isActive = false;
                    }
                };

                this.textBox.KeyDown += (sender, e) =>
                {
                    // Escape discards the edits. The result carries the original parameters.Text
                    // with Canceled set, and no TextFormat is assigned.
                    if (e.Key == Key.Escape)
                    {
                        this.editorLayer.Children.Clear();
                        taskSource.SetResult(new RichTextEditorResult() { Text = this.parameters.Text, Canceled = true });
                        this.isActive = false;
                        // Marking the key handled keeps Escape and Ctrl+Enter from reaching the
                        // RichTextBox, so Ctrl+Enter does not also insert a paragraph break. A
                        // plain Enter still adds one because AcceptsReturn is set.
                        e.Handled = true;
                    }

                    if (e.Key == Key.Return && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        this.editorLayer.Children.Clear();
                        this.SetResult();
                        this.isActive = false;
                        e.Handled = true;
                    }
                };
            }

            /// <summary>
            /// The setup steps run in a fixed order. InitState creates the controls and task,
            /// ApplyParameters builds the document and places it on the layer, and HookEvents
            /// attaches the ending handlers. The returned task stays pending until one of those
            /// handlers completes it.
            /// </summary>
            public Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
            {
                this.container = container;
                this.parameters = parameters;

                this.InitState();
                this.ApplyParameters();
                this.HookEvents();

                return this.taskSource.Task;
            }

            /// <summary>
            /// Flattens the document into one string plus per-run formatting. Only Run inlines
            /// inside Paragraph blocks are read, each paragraph break adds a new line, and other
            /// inlines add no characters. For example, runs "ab" and "cd" in one paragraph give
            /// "abcd", with runs at StartIndex 0 and 2, each with Lenght 2.
            /// </summary>
            private void SetResult()
            {
                var textBuilder = new System.Text.StringBuilder();
                var textFormat = new TextFormat();

                // Becomes true once any run differs from parameters.Font in family, size, bold or
                // italic. Only then is the per-run TextFormat returned; otherwise TextFormat is
                // null and the plain text alone describes the result.
                var useDefaultFormat = false;

                var isFirstParagraph = true;
                foreach (var paragraph in this.textBox.Document.Blocks.OfType<Paragraph>())
                {
                    if (!isFirstParagraph)
                    {
                        textBuilder.Append(System.Environment.NewLine);
                    }
                    isFirstParagraph = false;

                    foreach (var run in paragraph.Inlines.OfType<Run>())
                    {
                        // Only a weight of exactly Bold and a style of exactly Italic count, so a
                        // SemiBold or Oblique run is recorded as not bold or not italic.
                        var textRun = new TextRun
                        {
                            FontFamily = run.FontFamily.Source,
                            FontSize = run.FontSize,
                            IsBold = run.FontWeight == FontWeights.Bold,
                            IsItalic = run.FontStyle == FontStyles.Italic,
                            StartIndex = textBuilder.Length,
                            Lenght = run.Text.Length
                        };

                        textBuilder.Append(run.Text);
                        textFormat.Runs.Add(textRun);

                        // Once a differing run is found, the flag stays true and later runs are
                        // not compared. For example, with parameters.Font set to Arial 12 regular,
                        // a single run in Arial 14 is enough to keep the whole TextFormat.
                        if (!useDefaultFormat)
                        {
                            useDefaultFormat = 
                                textRun.FontFamily != parameters.Font.FontFamily || 
                                textRun.FontSize != parameters.Font.FontSize || 
                                textRun.IsBold != parameters.Font.IsBold || 
                                textRun.IsItalic != parameters.Font.IsItalic;
                        }
                    }
                }

                this.taskSource.SetResult(new RichTextEditorResult()
                {
                    Text = textBuilder.ToString(),
                    TextFormat = useDefaultFormat ? textFormat : null
                });
            }

            /// <summary>
            /// Builds one paragraph from the text, adds the box to the layer through the rotated
            /// container, then focuses the box and sets the selection. It relies on the textBox,
            /// internalContainer and editorLayer fields that InitState sets.
            /// </summary>
            private void Prepare(string text, Vector2D location, double angle, VAlign vAlign, TextAlign textAlign, Font font, TextFormat textFormat, bool selectAll)
            {
                var rectangleContainer = this.CreateRectangleContainer(location, angle);

                var flowDocument = new FlowDocument();

                var paragraph = new Paragraph() { TextAlignment = XamlUtilities.ConvertToTextAlignment(textAlign) };

                flowDocument.Blocks.Add(paragraph);

                if (TextFormat.IsEmptyOrNull(textFormat))
                {
                    paragraph.Inlines.Add(new Run()
                    {
                        Text = text,
                        FontFamily = new FontFamily(font.FontFamily),
                        FontSize = font.FontSize,
                        FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal,
                        FontStyle = font.IsItalic ? FontStyles.Italic : FontStyles.Normal
                    });
                }
                else
                {
                    // Each stored run becomes a Run cut from text by StartIndex and Lenght, so
                    // every run must lie within text or Substring throws. Missing values fall back
                    // to font: a null family, a size of 0, and a null bold or italic flag.
                    foreach(var run in textFormat.Runs)
                    {
                        paragraph.Inlines.Add(new Run()
                        {
                            Text = text.Substring(run.StartIndex, run.Lenght),
                            FontFamily = new FontFamily(run.FontFamily ?? font.FontFamily),
                            FontSize = run.FontSize !=0 ? run.FontSize : font.FontSize,
                            FontWeight = (run.IsBold ?? font.IsBold) ? FontWeights.Bold : FontWeights.Normal,
                            FontStyle = (run.IsItalic ?? font.IsItalic) ? FontStyles.Italic : FontStyles.Normal
                        });
                    }
                }

                this.textBox.Document = flowDocument;
                this.textBox.BorderBrush = new SolidColorBrush(Colors.Yellow);
                this.textBox.BorderThickness = new Thickness(1);
                this.textBox.Padding = new Thickness(0);
                this.textBox.Margin = new Thickness(0);
                this.textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                this.textBox.AcceptsReturn = true;
                this.textBox.FontFamily = new FontFamily(font.FontFamily);
                this.textBox.FontSize = font.FontSize;
                this.textBox.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;
                this.textBox.FontStyle = font.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                this.textBox.VerticalContentAlignment = XamlUtilities.ConvertToVerticalAlignment(vAlign);

                this.internalContainer.Children.Add(this.textBox);
                rectangleContainer.Children.Add(this.internalContainer);
                this.editorLayer.Children.Add(rectangleContainer);

                // Focus is given before the selection is set. With selectAll the whole document is
                // selected; otherwise the caret is placed at the end.
                this.textBox.Focus();

                if (selectAll)
                {
                    this.textBox.Selection.Select(flowDocument.ContentStart, flowDocument.ContentEnd);
                }
                else
                {
                    this.textBox.Selection.Select(flowDocument.ContentEnd, flowDocument.ContentEnd);
                }
            }

            /// <summary>
            /// The canvas is placed at location and rotated by angle degrees about its own top-left
            /// corner, so its children are laid out in the rotated frame. An angle of 90 turns a
            /// child's positive X offset downward on screen.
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
}
