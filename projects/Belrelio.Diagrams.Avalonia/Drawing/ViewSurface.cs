using System;
using System.ComponentModel;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Layout;
using Belrelio.Drawing.Skia;

namespace Belrelio.Drawing
{
    /// <summary>
    /// The designer's drawing surface: paints the current view model through Skia, forwards
    /// pointer, wheel, key and text input to the view service's current tool, keeps the view's
    /// client size and scroll bars, and holds the editor layer where in-place text editors go.
    /// </summary>
    public class ViewSurface : UserControl, IDrawingView
    {
        public static readonly StyledProperty<IViewService> ViewServiceProperty =
            AvaloniaProperty.Register<ViewSurface, IViewService>(nameof(ViewService));

        private readonly SkiaCanvas canvas = new SkiaCanvas();
        private readonly Canvas editorLayer = new Canvas();
        private readonly ScrollBar horizontalScrollBar = new ScrollBar { Orientation = Orientation.Horizontal };
        private readonly ScrollBar verticalScrollBar = new ScrollBar { Orientation = Orientation.Vertical };
        private readonly SkiaDrawingContext drawingContext = new SkiaDrawingContext(StringMeasureMode.SkiaText);
        private DrawingViewModel viewModel;
        private bool isPressed;
        private bool isDoubleClick;
        private bool updatingScrollBars;

        public ViewSurface()
        {
            var grid = new Grid
            {
                RowDefinitions = new RowDefinitions("*,Auto"),
                ColumnDefinitions = new ColumnDefinitions("*,Auto")
            };
            // The transparent background lets empty areas receive pointer input. Clipping keeps
            // in-place editors inside the surface.
            var hitLayer = new Panel { Background = Avalonia.Media.Brushes.Transparent, ClipToBounds = true };
            hitLayer.Children.Add(canvas);
            // Added after the canvas, so editors are drawn and hit above the drawing.
            hitLayer.Children.Add(editorLayer);
            grid.Children.Add(hitLayer);
            Grid.SetRow(horizontalScrollBar, 1);
            Grid.SetColumn(verticalScrollBar, 1);
            grid.Children.Add(horizontalScrollBar);
            grid.Children.Add(verticalScrollBar);
            Content = grid;
            Focusable = true;
            // Avalonia's default origin is the centre. Top-left makes the zoom and offset
            // transform map the layer like the view.
            editorLayer.RenderTransformOrigin = RelativePoint.TopLeft;

            canvas.RenderSkia += Canvas_RenderSkia;
            canvas.SizeChanged += (s, e) => UpdateClientSize();
            hitLayer.PointerPressed += HitLayer_PointerPressed;
            hitLayer.PointerMoved += HitLayer_PointerMoved;
            hitLayer.PointerReleased += HitLayer_PointerReleased;
            hitLayer.PointerCaptureLost += HitLayer_PointerCaptureLost;
            hitLayer.PointerWheelChanged += HitLayer_PointerWheelChanged;
            // Toolbox items dragged from the toolbox pane are dropped here
            DragDrop.SetAllowDrop(hitLayer, true);
            hitLayer.AddHandler(DragDrop.DragEnterEvent, HitLayer_DragEnter);
            hitLayer.AddHandler(DragDrop.DragOverEvent, HitLayer_DragOver);
            hitLayer.AddHandler(DragDrop.DragLeaveEvent, HitLayer_DragLeave);
            hitLayer.AddHandler(DragDrop.DropEvent, HitLayer_Drop);
            horizontalScrollBar.ValueChanged += (s, e) => ScrollBarChanged(viewModel?.HorizontalScrollBar, e.NewValue);
            verticalScrollBar.ValueChanged += (s, e) => ScrollBarChanged(viewModel?.VerticalScrollBar, e.NewValue);
        }

        public IViewService ViewService
        {
            get => GetValue(ViewServiceProperty);
            set => SetValue(ViewServiceProperty, value);
        }

        /// <summary>
        /// The layer above the drawing where in-place editors are placed, in view coordinates.
        /// </summary>
        public Canvas EditorLayer => editorLayer;

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == ViewServiceProperty)
            {
                if (change.OldValue is IViewService oldService)
                    oldService.PropertyChanged -= ViewService_PropertyChanged;
                if (change.NewValue is IViewService newService)
                    newService.PropertyChanged += ViewService_PropertyChanged;
                // A null service clears the view model, so nothing is painted.
                SetViewModel((change.NewValue as IViewService)?.ViewModel);
            }
        }

        private void ViewService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ViewModel")
                SetViewModel(ViewService?.ViewModel);
            else // a new tool, or an edit, undo or redo (each tracked change raises CanRedo) made outside the surface
                InvalidateView();
        }

        private void SetViewModel(DrawingViewModel value)
        {
            // The same model only needs a repaint, with no rehooking.
            if (viewModel == value)
            {
                InvalidateView();
                return;
            }
            if (viewModel != null)
                viewModel.UpdateScrollBars -= ViewModel_UpdateScrollBars;
            viewModel = value;
            if (viewModel != null)
            {
                viewModel.UpdateScrollBars += ViewModel_UpdateScrollBars;
                UpdateClientSize();
            }
            InvalidateView();
        }

        private void UpdateClientSize()
        {
            if (viewModel != null)
            {
                // Set on every size change, so the view model always reports to this surface.
                viewModel.DrawingView = this;
                // Zero sizes before the first layout are skipped, so the model keeps its last
                // client size.
                if (canvas.Bounds.Width > 0 && canvas.Bounds.Height > 0)
                    viewModel.ClientSize = new Vector2D(canvas.Bounds.Width, canvas.Bounds.Height);
                UpdateScrollBars();
                InvalidateView();
            }
        }

        private void ViewModel_UpdateScrollBars(object sender, EventArgs e)
        {
            UpdateScrollBars();
            InvalidateView();
        }

        private void UpdateScrollBars()
        {
            // Setting a bar's Value raises ValueChanged. The flag keeps that from being written
            // back to the model.
            updatingScrollBars = true;
            SetScrollBar(horizontalScrollBar, viewModel?.HorizontalScrollBar);
            SetScrollBar(verticalScrollBar, viewModel?.VerticalScrollBar);
            updatingScrollBars = false;
        }

        private static void SetScrollBar(ScrollBar bar, IScrollBarModel model)
        {
            // Without a model the bar is hidden and keeps its old values.
            bar.IsVisible = model != null && model.IsEnabled;
            if (model != null)
            {
                // Maximum is set before Value, so the new value is not clamped to the old range.
                bar.Maximum = model.Maximum;
                bar.ViewportSize = model.ViewPort;
                bar.LargeChange = model.LargeChange;
                bar.SmallChange = model.SmallChange;
                bar.Value = model.Value;
            }
        }

        private void ScrollBarChanged(IScrollBarModel model, double value)
        {
            if (!updatingScrollBars && model != null)
            {
                model.Value = value;
                InvalidateView();
            }
        }

        private Tool Tool => ViewService?.Tool;

        private void Canvas_RenderSkia(SkiaSharp.SKCanvas skCanvas)
        {
            var service = ViewService;
            if (service?.ViewModel == null)
                return;
            try
            {
                // Lets the service bring the view model up to date before it is drawn.
                service.Update();
                drawingContext.StartDraw(skCanvas);
                // Light gray fills the whole canvas, behind whatever the drawing's background
                // leaves uncovered.
                drawingContext.DrawRectangle(new Vector2D(0, 0), new Vector2D(canvas.Bounds.Width, canvas.Bounds.Height), 0, FillPattern.LightGray, null);
                service.ViewModel.DrawBackground(drawingContext);
                service.ViewModel.DrawView(drawingContext, ViewPart.All);
                // All leaves out what a content manipulation holds (a moved shape, a new connector); it goes on top
                service.ViewModel.DrawView(drawingContext, ViewPart.DynamicPart);
                service.ViewModel.DrawOverlay(drawingContext);
                drawingContext.EndDraw();
            }
            catch (Exception ex)
            {
                // A failing paint is traced and skipped rather than thrown out of the render pass.
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        private void HitLayer_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            // Focus is taken first, so keys after a click reach the tool even when no tool is set.
            Focus();
            if (Tool == null)
                return;
            var point = e.GetCurrentPoint(canvas);
            var data = InputHelper.GetMouseData(e, canvas);
            if (point.Properties.IsRightButtonPressed)
            {
                // A right press never touches isPressed or the capture.
                Tool.MouseRightButtonDown(data);
            }
            else if (point.Pointer.IsPrimary && !isPressed)
            {
                // The second press of a double click is a press as well; the tool hears DoubleClick after its MouseUp
                isPressed = true;
                // isPressed makes further primary presses wait until the matching release or
                // cancel.
                isDoubleClick = e.ClickCount == 2;
                // Capturing the hit layer keeps moves and the release coming when the pointer
                // leaves the surface.
                e.Pointer.Capture(canvas.Parent as IInputElement);
                Tool.MouseDown(data);
            }
            InvalidateView();
        }

        private void HitLayer_PointerMoved(object sender, PointerEventArgs e)
        {
            if (Tool != null)
            {
                Tool.MouseMove(InputHelper.GetMouseData(e, canvas));
                InvalidateView();
            }
        }

        private void HitLayer_PointerReleased(object sender, PointerReleasedEventArgs e)
        {
            if (Tool == null)
                return;
            var data = InputHelper.GetMouseData(e, canvas);
            if (e.InitialPressMouseButton == MouseButton.Right)
            {
                Tool.MouseRightButtonUp(data);
            }
            else if (isPressed)
            {
                // Cleared before the capture is released, so a capture-lost raised by that release
                // does not cancel the tool.
                isPressed = false;
                Tool.MouseUp(data);
                e.Pointer.Capture(null);
                if (isDoubleClick)
                    Tool.DoubleClick(data);
            }
            InvalidateView();
        }

        private void HitLayer_PointerCaptureLost(object sender, PointerCaptureLostEventArgs e)
        {
            // Capture lost mid-press, e.g. to another window. The tool cancels with an empty
            // position instead of getting MouseUp.
            if (isPressed)
            {
                isPressed = false;
                Tool?.MouseCancel(new MouseData(Vector2D.Empty));
                InvalidateView();
            }
        }

        private void HitLayer_PointerWheelChanged(object sender, PointerWheelEventArgs e)
        {
            if (Tool != null)
            {
                Tool.MouseWheel(InputHelper.GetMouseData(e, canvas));
                // Marked handled so enclosing scroll viewers do not scroll as well.
                e.Handled = true;
                InvalidateView();
            }
        }

        // The toolbox pane's drag carries only a "toolBox" marker; the item itself is DragDropManager.DragObject
        private static readonly DataFormat<string> toolboxFormat = DataFormat.CreateStringApplicationFormat("toolBox");

        private IDropService GetDropService(DragEventArgs e)
        {
            // Drags without the toolbox marker get no drop service and are ignored.
            return Tool != null && e.DataTransfer.Contains(toolboxFormat) ? Tool.Container.Resolve<IDropService>() : null;
        }

        private Vector2D GetDropPosition(DragEventArgs e)
        {
            var point = e.GetPosition(canvas);
            return new Vector2D(point.X, point.Y);
        }

        private void HitLayer_DragEnter(object sender, DragEventArgs e)
        {
            GetDropService(e)?.DragEnter(DragDropManager.DragObject, GetDropPosition(e));
            InvalidateView();
        }

        private void HitLayer_DragOver(object sender, DragEventArgs e)
        {
            var dropService = GetDropService(e);
            if (dropService == null)
                return;
            dropService.DragOver(DragDropManager.DragObject, GetDropPosition(e));
            // Only toolbox drags show the copy effect. Other drags keep the default.
            e.DragEffects = DragDropEffects.Copy;
            InvalidateView();
        }

        private void HitLayer_DragLeave(object sender, DragEventArgs e)
        {
            GetDropService(e)?.DragLeave(DragDropManager.DragObject, GetDropPosition(e));
            InvalidateView();
        }

        private void HitLayer_Drop(object sender, DragEventArgs e)
        {
            // Focus is taken before dropping so keys pressed right after a drop reach the tool
            Focus();
            GetDropService(e)?.Drop(DragDropManager.DragObject, GetDropPosition(e));
            InvalidateView();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys already handled, e.g. by an in-place editor, are not sent to the tool.
            if (Tool != null && !e.Handled)
            {
                var data = GetKeyboardData(e);
                Tool.KeyDown(data);
                // The tool decides whether the key goes on to the surface's parents.
                e.Handled = data.Handled;
                InvalidateView();
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (Tool != null && !e.Handled)
            {
                var data = GetKeyboardData(e);
                Tool.KeyUp(data);
                e.Handled = data.Handled;
                InvalidateView();
            }
        }

        protected override void OnTextInput(TextInputEventArgs e)
        {
            base.OnTextInput(e);
            // Empty text input is not passed to the tool.
            if (Tool != null && !e.Handled && !string.IsNullOrEmpty(e.Text))
            {
                Tool.TextInput(e.Text);
                InvalidateView();
            }
        }

        private static KeyboardData GetKeyboardData(KeyEventArgs e)
        {
            return new KeyboardData(KeyConvert.ToKey(e.Key),
                e.KeyModifiers.HasFlag(KeyModifiers.Shift),
                e.KeyModifiers.HasFlag(KeyModifiers.Alt),
                e.KeyModifiers.HasFlag(KeyModifiers.Control));
        }

        public void InvalidateView()
        {
            // The in-place editors are placed in model coordinates; the layer follows the view's zoom and origin.
            // Posted, as the canvas's invalidation is: a layout update made while painting (a dropped connection
            // routed) calls here inside the render pass, where a visual may not be invalidated
            if (viewModel != null)
            {
                Vector2D origin = viewModel.ToView(Vector2D.Empty);
                // The zoom is the view length of one model unit, e.g. 2 at 200 %. The matrix maps
                // a model point p to p × scale + origin.
                double scale = viewModel.SizeToView(new Vector2D(1, 0)).X;
                var transform = new Avalonia.Media.MatrixTransform(new Matrix(scale, 0, 0, scale, origin.X, origin.Y));
                Avalonia.Threading.Dispatcher.UIThread.Post(() => editorLayer.RenderTransform = transform);
            }
            canvas.InvalidateCanvas();
        }

        public void StartViewManipulation(bool useAnimation)
        {
        }

        public void EndViewManipulation()
        {
            InvalidateView();
        }

        public void StartContentManipulation()
        {
        }

        public void EndContentManipulation()
        {
            InvalidateView();
        }

        /// <summary>
        /// Fixed values: 96 DPI, unscaled adorners and mouse pointers, whatever the device.
        /// </summary>
        public double Dpi => 96;

        public double AdornerScale => 1;

        public MousePointerType PointerType => MousePointerType.Mouse;

        public IHitTestContext HitTestContext => drawingContext;
    }
}
