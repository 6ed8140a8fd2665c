/*
 * Hosts a Direct2D drawing surface and turns WPF input on hitTestLayer into calls on the current
 * tool of the bound view service. Setting ViewService subscribes to its PropertyChanged event and
 * adopts its ViewModel. The view model setter then hooks scroll-bar updates and registers this
 * control as the model's drawing view. Input handlers and model events only raise two dirty flags.
 * The two render handlers repaint the scene and overlay targets when their flag is set, then clear
 * it, so nothing is redrawn between changes.
 */
using Belrelio;
using SharpDX.Direct2D1;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Point = System.Windows.Point;

namespace Belrelio.Drawing
{
    public partial class ViewSurfaceDX : UserControl, IDrawingView, IViewSurface
    {


        /// <summary>
        /// All input is subscribed on hitTestLayer rather than on the control, so mouse positions
        /// and drag positions are relative to that layer. Its SizeChanged also drives the client
        /// size. AllowDrop must be set for any of the drag events to be raised.
        /// </summary>
        public ViewSurfaceDX()
        {
            InitializeComponent();

            hitTestLayer.MouseLeftButtonUp += hitTestLayer_MouseLeftButtonUp;
            hitTestLayer.MouseLeftButtonDown += hitTestLayer_MouseLeftButtonDown;
            hitTestLayer.MouseMove += hitTestLayer_MouseMove;

            hitTestLayer.MouseLeave += hitTestLayer_MouseLeave;
            hitTestLayer.MouseEnter += hitTestLayer_MouseEnter;

            hitTestLayer.MouseWheel += hitTestLayer_MouseWheel;
            hitTestLayer.MouseRightButtonDown += hitTestLayer_MouseRightButtonDown;
            hitTestLayer.MouseRightButtonUp += hitTestLayer_MouseRightButtonUp;

            hitTestLayer.KeyDown += hitTestLayer_KeyDown;
            hitTestLayer.KeyUp += hitTestLayer_KeyUp;

            hitTestLayer.TextInput += hitTestLayer_TextInput;

            hitTestLayer.AllowDrop = true;
            hitTestLayer.Drop += hitTestLayer_Drop;
            hitTestLayer.DragEnter += hitTestLayer_DragEnter;
            hitTestLayer.DragOver += hitTestLayer_DragOver;
            hitTestLayer.DragLeave += hitTestLayer_DragLeave;


            hitTestLayer.SizeChanged += ViewSurface_SizeChanged;
            DataContextChanged += ViewSurface_DataContextChanged;
            Loaded += ViewSurface_Loaded;
            Unloaded += ViewSurface_Unloaded;
        }

        /// <summary>
        /// Dirty flags for the scene and overlay layers, initially true so the first render paints
        /// both. InvalidateView only ever sets them; only the matching render handler clears them
        /// after drawing.
        /// </summary>
        bool isSceneInvalid = true;
        bool isOverlayInvalid = true;

        private void ViewSurface_Unloaded(object sender, RoutedEventArgs e)
        {
            // CompositionTarget.Rendering is a static event, so it is detached on unload;
            // otherwise it would keep calling into and holding on to a control that is no longer
            // shown.
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }

        private void ViewSurface_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading, including reloading after an unload, marks both layers dirty so the first
            // frames after attaching repaint everything before per-frame rendering resumes.
            isSceneInvalid = true;
            isOverlayInvalid = true;
            CompositionTarget.Rendering += CompositionTarget_Rendering;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            // Raised once per WPF frame while loaded; nothing is done until a view service is
            // bound.
            if (ViewService != null)
                RedrawView();
        }

        private void ViewSurface_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps the pager content's DataContext equal to this control's; OnPagerChanged does
            // the same when the content is replaced, so the two stay in step whichever changes
            // first.
            FrameworkElement content = pagerContent.Content as FrameworkElement;
            if (content != null)
                content.DataContext = DataContext;
        }

        private void ViewSurface_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateClientSize();
            mainCanvas.HandleSizeChanged();
        }

        /// <summary>
        /// Defaults to null; every change is forwarded to the instance OnViewServiceChanged, which
        /// keeps the viewService field in step.
        /// </summary>
        public static readonly DependencyProperty ViewServiceProperty =
          DependencyProperty.Register("ViewService", typeof(IViewService), typeof(ViewSurfaceDX),
          new PropertyMetadata(null,
              OnViewServiceChanged));

        public IViewService ViewService
        {
            get { return (IViewService)GetValue(ViewServiceProperty); }
            set { SetValue(ViewServiceProperty, value); }
        }

        static void OnViewServiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ViewSurfaceDX).OnViewServiceChanged((IViewService)e.NewValue, (IViewService)e.OldValue);
        }

        /// <summary>
        /// Field copy of the ViewService property, read by handlers and render code, and used to
        /// unsubscribe from the previous service when it changes.
        /// </summary>
        private IViewService viewService;

        /// <summary>
        /// Any object placed here becomes the content of pagerContent.
        /// </summary>
        public static readonly DependencyProperty PagerProperty =
           DependencyProperty.Register("Pager", typeof(object), typeof(ViewSurfaceDX),
           new PropertyMetadata(
               OnPagerChanged));

        public object Pager
        {
            get { return GetValue(PagerProperty); }
            set { SetValue(PagerProperty, value); }
        }

        static void OnPagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ViewSurfaceDX).OnPagerChanged(e.NewValue, e.OldValue);
        }


        public System.Windows.Controls.Canvas TextEditorLayer
        {
            get { return textEditorLayer; }
        }

        /// <summary>
        /// Every input handler checks this first, because the Tool property below dereferences
        /// viewService without a null check.
        /// </summary>
        private bool HasTool
        {
            get { return viewService != null && viewService.Tool != null; }
        }

        private Tool Tool
        {
            get { return viewService.Tool; }
        }

        private DrawingViewModel viewModel;
        /// <summary>
        /// Swapping the model moves the UpdateScrollBars subscription to the new instance. A
        /// non-null model immediately gets its scroll state pushed and is prepared. Assigning the
        /// same instance does nothing, and assigning null only unsubscribes.
        /// </summary>
        public DrawingViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                if (viewModel != value)
                {
                    if (viewModel != null)
                        viewModel.UpdateScrollBars -= view_UpdateScrollBars;
                    viewModel = value;
                    if (viewModel != null)
                    {
                        viewModel.UpdateScrollBars += view_UpdateScrollBars;
                        UpdateScrollBars();
                        Prepare();
                    }
                }
            }
        }

        /// <summary>
        /// Any invalidate notification marks both the scene and the overlay dirty.
        /// </summary>
        private void ViewSurface_Invalidated(object sender, InvalidateNotification e)
        {
            InvalidateView(true, true);
        }

        /// <summary>
        /// The flags are OR-ed so a request can only add work. For example, with a scene redraw
        /// pending, InvalidateView(false, true) leaves the scene flag true.
        /// </summary>
        private void InvalidateView(bool scene, bool overlay)
        {
            isSceneInvalid |= scene;
            isOverlayInvalid |= overlay;
        }

        public void InvalidateView()
        {
            InvalidateView(true, true);
        }

        void view_UpdateScrollBars(object sender, EventArgs e)
        {
            UpdateScrollBars();
        }

        private void UpdateScrollBars()
        {
            // Each scroll bar is checked on its own, so either can be missing. A scroll change
            // also moves the view, so both layers are invalidated.
            if (viewService != null)
            {
                if (vScroll != null)
                    UpdateScrollBar(ViewModel.VerticalScrollBar, vScroll);
                if (hScroll != null)
                    UpdateScrollBar(ViewModel.HorizontalScrollBar, hScroll);

                InvalidateView();
            }
        }

        /// <summary>
        /// When the model is disabled, only IsEnabled is copied and the old range stays. Value is
        /// set last so WPF coerces it against the new Maximum rather than the previous one.
        /// </summary>
        private void UpdateScrollBar(IScrollBarModel model, ScrollBar scrollBar)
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
        /// User scrolling is written back to the model; the visible change comes from whatever the
        /// model does with the new value.
        /// </summary>
        private void vScroll_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            ViewModel.VerticalScrollBar.Value = e.NewValue;
        }

        private void hScroll_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            ViewModel.HorizontalScrollBar.Value = e.NewValue;
        }

        /// <summary>
        /// Registers this control as the model's drawing view, forces a full repaint and pushes the
        /// current layer size into the model.
        /// </summary>
        void Prepare()
        {
            if (ViewModel != null)
            {
                ViewModel.DrawingView = this;
                isSceneInvalid = true;
                isOverlayInvalid = true;
                UpdateClientSize();
            }
        }

        /// <summary>
        /// True from an accepted DragEnter until DragLeave or Drop. DragOver, DragLeave and Drop
        /// only reach the drop service while it is set.
        /// </summary>
        private bool dragged = false;

        private void UpdateClientSize()
        {
            // Sizes of 100 or less in either dimension are ignored. A transient 80 x 600 layout
            // pass therefore keeps the previous ClientSize.
            if (ViewModel != null && hitTestLayer.ActualWidth > 100 && hitTestLayer.ActualHeight > 100)
                ViewModel.ClientSize = new Vector2D(hitTestLayer.ActualWidth, hitTestLayer.ActualHeight);
        }


        private MouseData GetMouseData(MouseEventArgs args)
        {
            return MouseHelper.GetMouseData(args, hitTestLayer);
        }

        void hitTestLayer_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void hitTestLayer_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Moving the mouse only invalidates the overlay; the scene is redrawn only when something
        /// else dirties it.
        /// </summary>
        private void hitTestLayer_MouseMove(object sender, MouseEventArgs e)
        {
            if (HasTool)
                Tool.MouseMove(GetMouseData(e));
            InvalidateView(false, true);
        }

        /// <summary>
        /// Modifiers are read from Keyboard.Modifiers at call time and tested by masking, so
        /// Shift+Ctrl gives shift true, alt false and control true.
        /// </summary>
        KeyboardData GetKeyboardData(KeyEventArgs e)
        {
            return new KeyboardData(KeyConvert.ToKey(e.Key),
            (System.Windows.Input.Keyboard.Modifiers &
            ModifierKeys.Shift) == ModifierKeys.Shift,
            (System.Windows.Input.Keyboard.Modifiers &
            ModifierKeys.Alt) == ModifierKeys.Alt,
            (System.Windows.Input.Keyboard.Modifiers &
            ModifierKeys.Control) == ModifierKeys.Control
            );
        }

        /// <summary>
        /// Focus is taken so later key and text input arrive at hitTestLayer. The mouse is captured
        /// after the tool sees the press, so moves and the release still arrive when the pointer
        /// leaves the layer.
        /// </summary>
        private void hitTestLayer_MouseLeftButtonDown(object sender,
            MouseButtonEventArgs e)
        {
            if (HasTool)
            {
                hitTestLayer.Focus();
                Tool.MouseDown(GetMouseData(e));
                var element = sender as UIElement;
                if (element != null)
                    element.CaptureMouse();
                InvalidateView(false, true);
            }
        }
        /// <summary>
        /// The tool receives MouseUp before capture is released. When the event reports a click
        /// count of 2, it then receives DoubleClick with a freshly read MouseData.
        /// </summary>
        private void hitTestLayer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (HasTool)
            {
                Tool.MouseUp(GetMouseData(e));
                var element = sender as UIElement;
                if (element != null)
                    element.ReleaseMouseCapture();

                if (e.ClickCount == 2)
                    Tool.DoubleClick(GetMouseData(e));
                InvalidateView(false, true);
            }
        }

        /// <summary>
        /// The wheel event is marked handled only when a tool exists; otherwise it keeps routing to
        /// parent elements.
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
                Tool.TextInput(e.Text);
        }

        /// <summary>
        /// Handled is copied from the tool's KeyboardData, so keys the tool does not take keep
        /// routing.
        /// </summary>
        private void hitTestLayer_KeyUp(object sender, KeyEventArgs e)
        {
            if (HasTool)
            {
                var kd = GetKeyboardData(e);
                Tool.KeyUp(kd);
                e.Handled = kd.Handled;
            }
        }

        /// <summary>
        /// Same pattern as KeyUp: the tool decides through kd.Handled whether the key stops here.
        /// </summary>
        private void hitTestLayer_KeyDown(object sender, KeyEventArgs e)
        {
            if (HasTool)
            {
                var kd = GetKeyboardData(e);
                Tool.KeyDown(kd);
                e.Handled = kd.Handled;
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

        /// <summary>
        /// The right press is marked handled, while the right release is passed on after the tool
        /// sees it.
        /// </summary>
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
        /// Walks up the logical Parent chain from the hit element. It returns the first Tag that is
        /// an IDrawingElement that DrawingTreeUtilities does not report as locked, and returns null
        /// on reaching hitTestLayer. A locked element does not end the search; its parent is tried
        /// next.
        /// </summary>
        IDrawingElement ResolveHit(FrameworkElement element)
        {
            IDrawingElement result = element.Tag as IDrawingElement;
            if (result != null && !DrawingTreeUtilities.IsActualLocked(result))
                return result;
            if (element.Parent != hitTestLayer && (element.Parent is FrameworkElement))
                return ResolveHit(element.Parent as FrameworkElement);
            return null;
        }

        /// <summary>
        /// Runs a geometry hit test of the rectangle over hitTestLayer's visual tree. The callback
        /// stops at the first hit that resolves to an element. If the hit visual is not a
        /// FrameworkElement, ResolveHit receives null and throws, and the catch turns that into a
        /// null result.
        /// </summary>
        public object HitTest(Rectangle2D rectangle)
        {
            try
            {
                IDrawingElement res = null;

                HitTestResultCallback resultCallback = delegate (HitTestResult hr)
                {
                    res = ResolveHit(hr.VisualHit as FrameworkElement);
                    if (res == null)
                        return HitTestResultBehavior.Continue;

                    return HitTestResultBehavior.Stop;
                };

                VisualTreeHelper.HitTest(hitTestLayer, null, resultCallback, new GeometryHitTestParameters(new System.Windows.Media.RectangleGeometry(rectangle.AsRect())));
                return res;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a new, empty list on every call.
        /// </summary>
        public System.Collections.Generic.IEnumerable<object> HitTestAll(Rectangle2D rectangle)
        {
            return new System.Collections.Generic.List<object>();
        }

        /// <summary>
        /// Called on each rendering frame by CompositionTarget_Rendering while a view service is
        /// bound.
        /// </summary>
        public void RedrawView()
        {
       
        }


        public void StartViewManipulation(bool useAnimation)
        {

        }

        public void EndViewManipulation()
        {

        }

        /// <summary>
        /// Fixed at 96 units per inch, with an adorner scale of 1, regardless of the monitor.
        /// </summary>
        public double Dpi
        {
            get { return 96; }
        }

        public double AdornerScale
        {
            get { return 1; }
        }

        /// <summary>
        /// Input comes only from WPF mouse events, which MouseHelper tags as a mouse.
        /// </summary>
        public MousePointerType PointerType
        {
            get { return MousePointerType.Mouse; }
        }

        /// <summary>
        /// A single context instance is created with the control and returned by HitTestContext.
        /// </summary>
        HitTestContextTemp hitContext = new HitTestContextTemp();

        public IHitTestContext HitTestContext
        {
            get { return hitContext; }
        }

        public void StartContentManipulation()
        {

        }
        /// <summary>
        /// Ending a content manipulation marks both layers dirty; starting one does nothing here.
        /// </summary>
        public void EndContentManipulation()
        {
            InvalidateView();
        }

        /// <summary>
        /// Only the first format offered by the data object is read, and null is returned when
        /// there are no formats.
        /// </summary>
        object GetDragObject(DragEventArgs e)
        {
            var formats = e.Data.GetFormats();
            if (formats == null || formats.Length == 0)
                return null;
            return e.Data.GetData(formats[0]);
        }

        /// <summary>
        /// A drag is accepted only when none is in progress and a tool exists. In that case the
        /// effect is Copy, the drop service is resolved from the tool's container and overlayLayer
        /// is shown. Without a tool, dragged stays false and the later drag events are ignored.
        /// </summary>
        private void hitTestLayer_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            if (!dragged && HasTool)
            {
                e.Effects = DragDropEffects.Copy;
                dragged = true;

                var position = e.GetPosition(hitTestLayer).AsVector2D();
                var service = Tool.Container.Resolve<IDropService>();
                var obj = GetDragObject(e);
                service.DragEnter(obj, position);
                overlayLayer.Visibility = Visibility.Visible;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps reporting Copy so the cursor stays consistent, and forwards each new position to
        /// the drop service.
        /// </summary>
        private void hitTestLayer_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            if (dragged)
            {
                e.Effects = DragDropEffects.Copy;

                var position = e.GetPosition(hitTestLayer).AsVector2D();
                var service = Tool.Container.Resolve<IDropService>();
                var obj = GetDragObject(e);
                service.DragOver(obj, position);

                e.Handled = true;
            }
        }

        /// <summary>
        /// The flag is cleared before notifying the service, and the overlay is hidden again.
        /// </summary>
        private void hitTestLayer_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            if (dragged)
            {
                dragged = false;

                var position = e.GetPosition(hitTestLayer).AsVector2D();
                var service = Tool.Container.Resolve<IDropService>();
                var obj = GetDragObject(e);
                service.DragLeave(obj, position);
                overlayLayer.Visibility = Visibility.Collapsed;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The service receives the drop first; then the drag state is reset and the overlay
        /// hidden, as on DragLeave.
        /// </summary>
        private void hitTestLayer_Drop(object sender, System.Windows.DragEventArgs e)
        {
            if (dragged)
            {

                var position = e.GetPosition(hitTestLayer).AsVector2D();
                var service = Tool.Container.Resolve<IDropService>();
                var obj = GetDragObject(e);
                service.Drop(obj, position);
                dragged = false;
                overlayLayer.Visibility = Visibility.Collapsed;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The scene target is only repainted when the scene is dirty; otherwise its previous
        /// content stays. The flag is cleared after drawing and the elapsed time is kept.
        /// </summary>
        private void mainCanvas_RenderScene(object sender, DXPresenterRenderEventArgs e)
        {
            if (viewService != null && isSceneInvalid)
            {
                var context = new Direct2DDrawingContext(e.Target);
                drawTime = DrawScene(e.Target, context, true, ViewPart.All);
                isSceneInvalid = false;
            }
        }

        /// <summary>
        /// Duration of the most recent scene draw, as measured by DrawScene.
        /// </summary>
        System.TimeSpan drawTime;

        /// <summary>
        /// The overlay target is cleared to transparent so the scene shows through. Any exception
        /// is swallowed before isOverlayInvalid is reset, so the overlay is retried on the next
        /// render.
        /// </summary>
        private void adornerCanvas_RenderScene(object sender, DXPresenterRenderEventArgs e)
        {
            try
            {
                if (viewService != null && isOverlayInvalid)
                {
                    var context = new Direct2DDrawingContext(e.Target);
                    e.Target.Clear(SharpDX.Color.Transparent);
                    ViewModel.DrawOverlay(context);
                    isOverlayInvalid = false;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Measures wall-clock time around the work. It calls viewService.Update before drawing, so
        /// callers must have checked viewService. When a background is requested, it clears to
        /// light gray and draws the background, then the requested view part. With no view model it
        /// draws nothing and returns about zero.
        /// </summary>
        TimeSpan DrawScene(RenderTarget target, IDrawingContext context, bool drawBackgound, ViewPart part)
        {
            var dt = DateTime.Now;
            if (viewModel != null)
            {
                viewService.Update();

                if (drawBackgound)
                {
                    target.Clear(SharpDX.Color.LightGray);
                    ViewModel.DrawBackground(context);
                }

                ViewModel.DrawView(context, part);
            }
            return DateTime.Now - dt;
        }

        /// <summary>
        /// Virtual so derived views can react; replaces the pager content and gives it this
        /// control's DataContext.
        /// </summary>
        protected virtual void OnPagerChanged(object newValue, object oldValue)
        {
            pagerContent.Content = newValue;
            FrameworkElement content = pagerContent.Content as FrameworkElement;
            if (content != null)
                content.DataContext = DataContext;
        }


        /// <summary>
        /// The old service is unsubscribed before the field changes. root then binds to the new
        /// service. A null service leaves the current ViewModel in place rather than clearing it.
        /// </summary>
        private void OnViewServiceChanged(IViewService newValue, IViewService oldValue)
        {
            if (viewService != null)
                viewService.PropertyChanged -= viewService_PropertyChanged;

            root.DataContext = newValue;
            viewService = newValue;
            if (viewService != null)
            {
                viewService.PropertyChanged += viewService_PropertyChanged;
                ViewModel = viewService.ViewModel;
            }
        }

        /// <summary>
        /// Only a "ViewModel" property change is acted on; the ViewModel setter handles unhooking
        /// the old model and preparing the new one.
        /// </summary>
        void viewService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ViewModel")
            {
                ViewModel = viewService.ViewModel;
            }
        }
    }
}
