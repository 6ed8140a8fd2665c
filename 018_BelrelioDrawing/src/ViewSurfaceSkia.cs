/*
 * Hosts a drawing view in WPF. It binds to a view service and its view model, forwards mouse,
 * keyboard, text and drag-and-drop input from the hit-test layer to the current tool or drop
 * service, and paints the scene and an overlay on two Skia canvases. Rendering is gated by two
 * dirty flags: input handlers and size changes set them and request a repaint, and each paint
 * handler draws only while its flag is set. A scene paint also marks the overlay dirty, so
 * adorners are redrawn over every new scene. The scroll bars mirror the view model's scroll bar
 * models, and user scrolling writes back to those models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using Belrelio.Drawing.UI;
using Belrelio.UI;
using Rectangle = System.Windows.Shapes.Rectangle;
using SkiaSharp.Views.Desktop;
using SkiaSharp;

namespace Belrelio.Drawing
{
    public partial class ViewSurfaceSkia : UserControl, IDrawingView, IViewSurface
    {
        /// <summary>
        /// Copy of the ViewService property, kept so the PropertyChanged handler can be removed
        /// from the previous service when the property changes.
        /// </summary>
        private IViewService viewService;
        /// <summary>
        /// Backing field of ViewModel; the setter moves the UpdateScrollBars subscription from the
        /// old model to the new one.
        /// </summary>
        private DrawingViewModel viewModel;

        /// <summary>
        /// Nesting depth of content manipulations. The view is invalidated only when the outermost
        /// End call brings the count back to zero.
        /// </summary>
        int manipulationCount = 0;
        /// <summary>
        /// Both dirty flags start true, so the first paint of each canvas draws.
        /// </summary>
        bool isSceneInvalid=true;
        bool isOverlayInvalid = true;

        public static readonly DependencyProperty ViewServiceProperty = DependencyProperty.Register("ViewService", typeof(IViewService), typeof(ViewSurfaceSkia), new PropertyMetadata(null, new PropertyChangedCallback(OnViewServiceChanged)));
        public IViewService ViewService
        {
            get { return (IViewService)GetValue(ViewServiceProperty); }
            set { SetValue(ViewServiceProperty, value); }
        }

        private static void OnViewServiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ViewSurfaceSkia).OnViewServiceChanged((IViewService)e.NewValue, (IViewService)e.OldValue);
        }


        /// <summary>
        /// The order matters: the handler is removed through the old viewService field before that
        /// field is overwritten. The root's DataContext becomes the new service, so XAML bindings
        /// resolve against it. When the new value is null, ViewModel keeps its current model.
        /// </summary>
        private void OnViewServiceChanged(IViewService newValue, IViewService oldValue)
        {
            if (viewService != null)
            {
                viewService.PropertyChanged -= new PropertyChangedEventHandler(viewService_PropertyChanged);
            }
            root.DataContext = newValue;
            viewService = newValue;

            if (viewService != null)
            {
                viewService.PropertyChanged += new PropertyChangedEventHandler(viewService_PropertyChanged);
                ViewModel = viewService.ViewModel;
            }
        }

        /// <summary>
        /// Keeps ViewModel in step when the service later replaces its view model.
        /// </summary>
        void viewService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ViewModel")
            {
                this.ViewModel = viewService.ViewModel;
            }
        }


        public static readonly DependencyProperty PagerProperty = DependencyProperty.Register("Pager", typeof(object), typeof(ViewSurfaceSkia), new PropertyMetadata(new PropertyChangedCallback(OnPagerChanged)));
        public object Pager
        {
            get { return GetValue(PagerProperty); }
            set { SetValue(PagerProperty, value); }
        }

        private static void OnPagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ViewSurfaceSkia).OnPagerChanged(e.NewValue, e.OldValue);
        }

        /// <summary>
        /// The pager content receives this control's DataContext. ViewSurface_DataContextChanged
        /// repeats this assignment whenever that context changes.
        /// </summary>
        protected virtual void OnPagerChanged(object newValue, object oldValue)
        {
            pagerContent.Content = newValue;
            FrameworkElement element = pagerContent.Content as FrameworkElement;
            if (element != null)
            {
                element.DataContext = this.DataContext;
            }
        }

        public static readonly DependencyProperty ShowPagerProperty = DependencyProperty.Register("ShowPager", typeof(bool), typeof(ViewSurfaceSkia), new PropertyMetadata(true, new PropertyChangedCallback(OnShowPagerChanged)));
        public bool ShowPager
        {
            get { return (bool)GetValue(ShowPagerProperty); }
            set { SetValue(ShowPagerProperty, value); }
        }

        private static void OnShowPagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ViewSurfaceSkia).OnShowPagerChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// When the pager is shown, the horizontal scroll bar occupies column 2 beside the pager
        /// and splitter. When it is hidden, the bar spans the three columns starting at 0.
        /// </summary>
        protected virtual void OnShowPagerChanged(bool newValue, bool oldValue)
        {
            if (newValue)
            {
                pagerContent.Visibility = Visibility.Visible;
                pagerContentSplitter.Visibility = Visibility.Visible;
                Grid.SetColumn(hScroll, 2);
                Grid.SetColumnSpan(hScroll, 1);
            }
            else
            {
                pagerContent.Visibility = Visibility.Collapsed;
                pagerContentSplitter.Visibility = Visibility.Collapsed;
                Grid.SetColumn(hScroll, 0);
                Grid.SetColumnSpan(hScroll, 3);
            }
        }

        /// <summary>
        /// One drawing context per canvas: context paints the scene and is also returned as
        /// HitTestContext, while adornerContext paints the overlay.
        /// </summary>
        Skia.SkiaDrawingContext context = new Skia.SkiaDrawingContext(1);
        Skia.SkiaDrawingContext adornerContext = new Skia.SkiaDrawingContext(1);
        /// <summary>
        /// All input is taken from hitTestLayer, so every mouse and drag position is relative to
        /// that layer.
        /// </summary>
        public ViewSurfaceSkia()
        {
            InitializeComponent();
            hitTestLayer.MouseLeftButtonUp += new MouseButtonEventHandler(hitTestLayer_MouseLeftButtonUp);
            hitTestLayer.MouseLeftButtonDown += new MouseButtonEventHandler(hitTestLayer_MouseLeftButtonDown);
            hitTestLayer.MouseMove += new MouseEventHandler(hitTestLayer_MouseMove);
            hitTestLayer.MouseLeave += new MouseEventHandler(hitTestLayer_MouseLeave);
            hitTestLayer.MouseEnter += new MouseEventHandler(hitTestLayer_MouseEnter);
            hitTestLayer.MouseWheel += new MouseWheelEventHandler(hitTestLayer_MouseWheel);
            hitTestLayer.MouseRightButtonDown += new MouseButtonEventHandler(hitTestLayer_MouseRightButtonDown);
            hitTestLayer.MouseRightButtonUp += new MouseButtonEventHandler(hitTestLayer_MouseRightButtonUp);
            hitTestLayer.KeyDown += new KeyEventHandler(hitTestLayer_KeyDown);
            hitTestLayer.KeyUp += new KeyEventHandler(hitTestLayer_KeyUp);
            hitTestLayer.TextInput += new TextCompositionEventHandler(hitTestLayer_TextInput);
            hitTestLayer.AllowDrop = true;
            hitTestLayer.Drop += new DragEventHandler(hitTestLayer_Drop);
            hitTestLayer.DragEnter += new DragEventHandler(hitTestLayer_DragEnter);
            hitTestLayer.DragOver += new DragEventHandler(hitTestLayer_DragOver);
            hitTestLayer.DragLeave += new DragEventHandler(hitTestLayer_DragLeave);
            hitTestLayer.SizeChanged += new SizeChangedEventHandler(ViewSurface_SizeChanged);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(ViewSurface_DataContextChanged);
            this.Loaded += new RoutedEventHandler(ViewSurface_Loaded);
            this.Unloaded += new RoutedEventHandler(ViewSurface_Unloaded);
        }

        private void ViewSurface_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Loading forces both layers to draw on their next paint.
        /// </summary>
        private void ViewSurface_Loaded(object sender, RoutedEventArgs e)
        {
            isSceneInvalid = true;
            isOverlayInvalid = true;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (ViewService != null)
            {
                RedrawView();
            }
        }

        private void ViewSurface_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = pagerContent.Content as FrameworkElement;
            if (element != null)
            {
                element.DataContext = this.DataContext;
            }
        }

        /// <summary>
        /// The client size reaches the view model before the repaint is requested, so the scene is
        /// drawn for the new size.
        /// </summary>
        private void ViewSurface_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateClientSize();
            isSceneInvalid = true;
            isOverlayInvalid = true;
            mainCanvas.InvalidateVisual();
            adornerCanvas.InvalidateVisual();
        }

        public Canvas TextEditorLayer
        {
            get { return textEditorLayer; }
        }

        /// <summary>
        /// Handlers test HasTool first; the Tool property reads viewService without a null check,
        /// so it is used only after that test.
        /// </summary>
        private bool HasTool
        {
            get { return viewService != null && viewService.Tool != null; }
        }

        private Tool Tool
        {
            get { return viewService.Tool; }
        }

        public DrawingViewModel ViewModel 
        {
            get { return viewModel;}
            // Assigning the same model does nothing. A new non-null model is attached to this view
            // by Prepare, and then the scroll bars are synced. Assigning null only unsubscribes
            // the old model.
            set
            {
                if (this.viewModel != value)
                {
                    if (this.viewModel != null)
                    {
                        this.viewModel.UpdateScrollBars -= view_UpdateScrollBars;
                    }
                    this.viewModel = value;
                    if (this.viewModel != null)
                    {
                        this.viewModel.UpdateScrollBars += view_UpdateScrollBars;
                        Prepare();
                        UpdateScrollBars();
                    }
                }
           }
        }

        private void ViewSurface_Invalidated(object sender, InvalidateNotification e)
        {
            InvalidateView(true, true);
        }

        /// <summary>
        /// The paint handlers skip drawing unless their flag is set, so each flag is raised
        /// together with its InvalidateVisual.
        /// </summary>
        private void InvalidateView(bool scene, bool overlay)
        {
            if (scene)
            {
                isSceneInvalid = true;
                mainCanvas.InvalidateVisual();
            }
            if (overlay)
            {
                isOverlayInvalid = true;
                adornerCanvas.InvalidateVisual();
            }
        }

        public void InvalidateView()
        {
            InvalidateView(true, true);
        }

        private void view_UpdateScrollBars(object sender, EventArgs e)
        {
            UpdateScrollBars();
        }

        /// <summary>
        /// Does nothing until a service is attached. After both bars are synced, it redraws both
        /// layers and raises ScrollBarsUpdated.
        /// </summary>
        private void UpdateScrollBars()
        {
            if (viewService != null)
            {
                if (vScroll != null)
                {
                    UpdateScrollBar(this.ViewModel.VerticalScrollBar, vScroll);
                }
                if (hScroll != null)
                {
                    UpdateScrollBar(this.ViewModel.HorizontalScrollBar, hScroll);
                }
                InvalidateView();
                if (ScrollBarsUpdated != null)
                {
                    ScrollBarsUpdated(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler ScrollBarsUpdated;

        /// <summary>
        /// A disabled model only disables the bar and leaves its range and value as they were.
        /// Maximum is set before Value because WPF coerces Value into the Minimum to Maximum range.
        /// </summary>
        private void UpdateScrollBar(IScrollBarModel model, System.Windows.Controls.Primitives.ScrollBar scrollBar)
        {
            scrollBar.IsEnabled = model.IsEnabled;
            if (model.IsEnabled)
            {
                scrollBar.LargeChange = model.LargeChange;
                scrollBar.SmallChange = model.SmallChange;
                scrollBar.Maximum = model.Maximum;
                scrollBar.ViewportSize = model.ViewPort;
                scrollBar.Value = model.Value;
            }
        }

        /// <summary>
        /// User scrolling writes the new position back to the model.
        /// </summary>
        private void vScroll_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            this.ViewModel.VerticalScrollBar.Value = e.NewValue;
        }

        private void hScroll_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            this.ViewModel.HorizontalScrollBar.Value = e.NewValue;
        }

        private void Prepare()
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.DrawingView = this;
                isSceneInvalid = true;
                isOverlayInvalid = true;
                UpdateClientSize();
            }
        }

        /// <summary>
        /// Sizes of 100 pixels or less in either direction are ignored, so the view model keeps its
        /// last client size. For example, an 80×600 layer leaves the size unchanged.
        /// </summary>
        private void UpdateClientSize()
        {
            if (this.ViewModel != null && hitTestLayer.ActualWidth > 100 && hitTestLayer.ActualHeight > 100)
            {
                this.ViewModel.ClientSize = new Vector2D(hitTestLayer.ActualWidth, hitTestLayer.ActualHeight);
            }
        }

        private MouseData GetMouseData(MouseEventArgs args)
        {
            return MouseHelper.GetMouseData(args, hitTestLayer);
        }

        private void hitTestLayer_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void hitTestLayer_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Every move marks the overlay dirty, whether or not a tool is present; the scene flag is
        /// left alone.
        /// </summary>
        private void hitTestLayer_MouseMove(object sender, MouseEventArgs e)
        {
            if (HasTool)
            {
                Tool.MouseMove(GetMouseData(e));
            }

            InvalidateView(false, true);
        }

        private KeyboardData GetKeyboardData(KeyEventArgs e)
        {
            return new KeyboardData(KeyConvert.ToKey(e.Key), (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift,
               (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt,
               (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);

        }

        /// <summary>
        /// Focus moves to the hit-test layer so that later key and text events reach the tool.
        /// Capturing the mouse keeps move and up events arriving while the button is held, even
        /// outside the layer.
        /// </summary>
        private void hitTestLayer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (HasTool)
            {
                hitTestLayer.Focus();
                Tool.MouseDown(GetMouseData(e));
                UIElement element = sender as UIElement;
                if (element != null)
                {
                    element.CaptureMouse();
                }
                InvalidateView(false, true);
            }
        }

        /// <summary>
        /// The capture is released after MouseUp. On the second click of a double click WPF reports
        /// ClickCount 2, so the tool receives MouseUp and then DoubleClick.
        /// </summary>
        private void hitTestLayer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (HasTool)
            {
                Tool.MouseUp(GetMouseData(e));
                UIElement element = sender as UIElement;
                if (element != null)
                {
                    element.ReleaseMouseCapture();
                }
                if (e.ClickCount == 2)
                {
                    Tool.DoubleClick(GetMouseData(e));
                }
                InvalidateView(false, true);
            }
        }

        /// <summary>
        /// The wheel event is marked handled, ending its routing, only when a tool is present to
        /// receive it.
        /// </summary>
        private void hitTestLayer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (HasTool)
            {
                Tool.MouseWheel(GetMouseData(e));
                e.Handled = true;
                InvalidateView(false, true);
            }
        }

        private void hitTestLayer_TextInput(object sender, TextCompositionEventArgs e)
        {
            if (HasTool)
            {
                Tool.TextInput(e.Text);
            }
        }

        /// <summary>
        /// The tool decides through data.Handled whether WPF keeps routing the key event, for both
        /// KeyUp and KeyDown.
        /// </summary>
        private void hitTestLayer_KeyUp(object sender, KeyEventArgs e)
        {
            if (HasTool)
            {
                KeyboardData data = GetKeyboardData(e);
                Tool.KeyUp(data);
                e.Handled = data.Handled;
            }
        }

        private void hitTestLayer_KeyDown(object sender, KeyEventArgs e)
        {
            if (HasTool)
            {
                KeyboardData data = GetKeyboardData(e);
                Tool.KeyDown(data);
                e.Handled = data.Handled;
            }
        }

        private void hitTestLayer_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (HasTool)
            {
                Tool.MouseRightButtonUp(GetMouseData(e));
                InvalidateView(false, true);
            }
        }

        private void hitTestLayer_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (HasTool)
            {
                Tool.MouseRightButtonDown(GetMouseData(e));
                InvalidateView(false, true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Walks up through FrameworkElement parents, starting at the visual that was hit, until it
        /// finds one whose Tag is an unlocked drawing element. Locked elements are skipped, so the
        /// walk continues upward past them. The walk returns null once it has checked a direct
        /// child of hitTestLayer or reaches a parent that is not a FrameworkElement.
        /// </summary>
        private IDrawingElement ResolveHit(FrameworkElement element)
        {
            IDrawingElement result = element.Tag as IDrawingElement;
            if (result != null && (DrawingTreeUtilities.IsActualLocked(result) == false))
            {
                return result;
            }
            if (element.Parent == hitTestLayer  || (element.Parent is FrameworkElement) == false)
            {
                return null;
            }
            return ResolveHit(element.Parent as FrameworkElement);
        }

        /// <summary>
        /// Runs a geometry hit test over the rectangle. The callback stops at the first visual that
        /// resolves to an element and otherwise continues. Any exception yields null.
        /// </summary>
        public object HitTest(Rectangle2D rectangle)
        {
            IDrawingElement result = null;

            try
            {
                result = null;
                HitTestResultCallback resultCallback = delegate(HitTestResult hr)
                {
                    result = ResolveHit(hr.VisualHit as FrameworkElement);
                    if (result == null)
                    {
                        return HitTestResultBehavior.Continue;
                    }
                    return HitTestResultBehavior.Stop;
                };

                VisualTreeHelper.HitTest(hitTestLayer, null, resultCallback,
                   new GeometryHitTestParameters(new RectangleGeometry(
                   rectangle.AsRect())));

                return result;
            }
            catch
            {
                return null;
            }
        }

        public IEnumerable<object> HitTestAll(Rectangle2D rectangle)
        {
            return new List<object>();
        }

        /// <summary>
        /// Invalidates only layers whose flags are set; the paint handlers clear each flag.
        /// </summary>
        public void RedrawView()
        {
            if (isSceneInvalid)
            {
                viewService.Update();
                mainCanvas.InvalidateVisual();
            }

            if (isOverlayInvalid)
            {
                adornerCanvas.InvalidateVisual();
            }
        }

        public void StartViewManipulation(bool useAnimation)
        {
        }

        public void EndViewManipulation()
        {
        }

        /// <summary>
        /// Reports a fixed 96 DPI and an adorner scale of 1; screen scaling is applied separately
        /// by TransformForScreen while painting.
        /// </summary>
        public double Dpi
        {
            get
            {
                return 96.0;
            }
        }

        public double AdornerScale
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Input comes only from WPF mouse events, which MouseHelper tags as a mouse.
        /// </summary>
        public MousePointerType PointerType
        {
            get
            {
                return MousePointerType.Mouse;
            }
        }


        /// <summary>
        /// Hit testing uses the scene's drawing context.
        /// </summary>
        public IHitTestContext HitTestContext
        {
            get { return context; }
        }

        /// <summary>
        /// Calls must pair with EndContentManipulation. For example, Start, Start, End leaves the
        /// count at 1 with no redraw, and the second End then redraws.
        /// </summary>
        public void StartContentManipulation()
        {
            manipulationCount += 1;
        }

        public void EndContentManipulation()
        {
            manipulationCount -= 1;
            if (manipulationCount == 0)
            {
                InvalidateView();
            }
        }

        /// <summary>
        /// Only the first advertised data format is read, and a failure while retrieving the data
        /// returns null.
        /// </summary>
        private object GetDragObject(DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            try
            {
                if (formats != null && formats.Length > 0)
                {
                    return e.Data.GetData(formats[0]);
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// True between an accepted DragEnter and the following DragLeave or Drop. It makes a
        /// repeated DragEnter a no-op, and DragOver, DragLeave and Drop act only on drags that this
        /// view accepted.
        /// </summary>
        private bool dragged = false;

        /// <summary>
        /// A drag is accepted only when a tool is present, because the drop service is resolved
        /// from the tool's container. overlayLayer stays visible for the whole drag.
        /// </summary>
        private void hitTestLayer_DragEnter(object sender, DragEventArgs e)
        {
            if (dragged == false && HasTool)
            {
                e.Effects = DragDropEffects.Copy;
                dragged = true;
                Vector2D point = e.GetPosition(hitTestLayer).AsVector2D();
                IDropService dropService = this.Tool.Container.Resolve<IDropService>();
                var dragObject = GetDragObject(e);

                dropService.DragEnter(dragObject, point);
                overlayLayer.Visibility = Visibility.Visible;
                e.Handled = true;
            }
        }

        private void hitTestLayer_DragOver(object sender, DragEventArgs e)
        {
            if (dragged)
            {
                e.Effects = DragDropEffects.Copy;
                Vector2D point = e.GetPosition(hitTestLayer).AsVector2D();
                IDropService dropService = this.Tool.Container.Resolve<IDropService>();

                var dragObject = GetDragObject(e);
                dropService.DragOver(dragObject, point);
                e.Handled = true;
            }
        }

        private void hitTestLayer_DragLeave(object sender, DragEventArgs e)
        {
            if (dragged)
            {
                dragged = false;
                Vector2D point = e.GetPosition(hitTestLayer).AsVector2D();
                IDropService dropService = this.Tool.Container.Resolve<IDropService>();

                var dragObject = GetDragObject(e);
                dropService.DragLeave(dragObject, point);
                overlayLayer.Visibility = Visibility.Collapsed;
                e.Handled = true;
            }
        }

        /// <summary>
        /// After the data is handed to the drop service, the drag ends the same way as on
        /// DragLeave: the flag is cleared and the overlay is hidden.
        /// </summary>
        private void hitTestLayer_Drop(object sender, DragEventArgs e)
        {
            if (dragged)
            {
                Vector2D point = e.GetPosition(hitTestLayer).AsVector2D();
                IDropService dropService = this.Tool.Container.Resolve<IDropService>();
                var dragObject = GetDragObject(e);

                dropService.Drop(dragObject, point);
                dragged = false;
                overlayLayer.Visibility = Visibility.Collapsed;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reads the device scale from the presentation source. A transform is pushed only when the
        /// horizontal DPI exceeds 96 by more than 1, and that X factor scales both axes; for
        /// example, 144 DPI gives k = 1.5. The return value tells the caller whether to pop the
        /// transform.
        /// </summary>
        private bool TransformForScreen(IDrawingContext context)
        {
            System.Windows.PresentationSource source = PresentationSource.FromVisual(this);
            if (source != null)
            {
                double dpiX = 96 * source.CompositionTarget.TransformToDevice.M11;
                double dpiY = 96 * source.CompositionTarget.TransformToDevice.M22;
                if (dpiX - 96 > 1.0)
                {
                    double k = dpiX / 96.0;
                    context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(k, k)));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Measures wall-clock drawing time. It refreshes the service first, then draws the
        /// background if asked, then the requested part. With no view model, nothing is drawn and
        /// the span is near zero.
        /// </summary>
        private TimeSpan DrawScene(IDrawingContext context, bool drawBackgound, ViewPart part)
        {   
             DateTime start = DateTime.Now;

            if (viewModel != null)
            {
                viewService.Update();
          
                if (drawBackgound)
                {

                    ViewModel.DrawBackground(context);
                }

                ViewModel.DrawView(context, part);

            }
            DateTime end = DateTime.Now;
            return end - start;
        }

        /// <summary>
        /// Duration of the most recent scene draw, overwritten on each scene paint.
        /// </summary>
        TimeSpan drawTime = TimeSpan.Zero;

        /// <summary>
        /// Clears the canvas to light gray and draws at screen scale. It then clears the scene flag
        /// and forces an overlay repaint, so the adorners match the new scene.
        /// </summary>
        private void mainCanvas_Paint(object sender, SKPaintSurfaceEventArgs e)
        {
            if (viewService != null && isSceneInvalid)
            {
                e.Surface.Canvas.Clear(SKColors.LightGray);
                context.StartDraw(e.Surface.Canvas, true);
                bool transformed = TransformForScreen(context);
                drawTime = DrawScene(context, true, ViewPart.All);
                if (transformed)
                {
                    context.EndTransform();
                }
                context.EndDraw();
                isSceneInvalid = false;
                isOverlayInvalid = true;
                adornerCanvas.InvalidateVisual();
            }
        }

        /// <summary>
        /// SKCanvas.Clear() without arguments clears to transparent before the overlay is drawn at
        /// the same screen scale as the scene.
        /// </summary>
        private void adornerCanvas_Paint(object sender, SKPaintSurfaceEventArgs e)
        {
            if (viewService != null && isOverlayInvalid)
            {
                e.Surface.Canvas.Clear();

                adornerContext.StartDraw(e.Surface.Canvas, true);
                bool transformed = TransformForScreen(adornerContext);
                ViewModel.DrawOverlay(adornerContext);
                if (transformed)
                {
                    adornerContext.EndTransform();
                }
                adornerContext.EndDraw();
                isOverlayInvalid = false;
            }
        }
    }
}
