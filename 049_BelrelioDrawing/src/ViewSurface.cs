/*
 * A templated control that connects a View model, the current Tool and the user's input. It copies
 * the view's scroll-bar models into the template scroll bars and writes user scrolling back into
 * those models. It sends mouse, keyboard, text and drag-drop input from the hit-test layer to the
 * Tool, with positions converted into the view's or view layer's coordinates. Drop handling goes
 * through an IDropService resolved from the tool's container. The displayed cursor comes from an
 * override when one is set, and otherwise from the tool's cursor. Template parts are looked up in
 * OnApplyTemplate, and each handler is attached only when its part is found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Belrelio;
using Belrelio.Controls;
using Belrelio.Utils;
using Belrelio.Collections;
using System.Windows.Controls.Primitives;
using Belrelio.ObjectModel;
using Belrelio.Windows.ObjectModel;

namespace Belrelio.Drawing
{
    /// <summary>
    /// The named parts are looked up by these names in OnApplyTemplate, and a template without one
    /// of them still loads.
    /// </summary>
    [TemplatePart(Name = "HitTestLayer", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "ViewLayer", Type = typeof(Canvas))]
    [TemplatePart(Name = "HorizontalScrollBar", Type = typeof(ScrollBar))]
    [TemplatePart(Name = "VerticalScrollBar", Type = typeof(ScrollBar))]
    [TemplatePart(Name = "AdornersLayer", Type = typeof(Canvas))]
    public class ViewSurface :Control,IViewSurface,IDropTarget
    {
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
                "View", typeof(View), typeof(ViewSurface), new PropertyMetadata(new PropertyChangedCallback(
                    OnViewChanged)));
                    
        public View View
        {
            get {
                return (View)GetValue(ViewProperty);
            }
            set {
                SetValue(ViewProperty, value);
            }
        }
        
        private static void OnViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ViewSurface viewSurface = d as ViewSurface;
            viewSurface.OnViewChanged((View)e.NewValue, (View)e.OldValue);
        }
        
        /// <summary>
        /// The subscription is removed from the old view before it is added to the new one, so a
        /// replaced view stops driving these bars. The bars are then refreshed at once instead of
        /// waiting for the view's next event. A null new view leaves the bars as they were.
        /// </summary>
        protected virtual void OnViewChanged(View newValue, View oldValue)
        {
            if (oldValue != null)
                oldValue.UpdateScrollBars -= view_UpdateScrollBars;
            if (newValue != null)
                newValue.UpdateScrollBars += view_UpdateScrollBars;
            UpdateScrollBars();
        }

        void view_UpdateScrollBars(object sender, EventArgs e)
        {
            UpdateScrollBars();
        }
        
        /// <summary>
        /// This does nothing until both a View and the template bars exist. It is called on view
        /// change, on the view's event and from OnApplyTemplate, so whichever of these arrives last
        /// fills the bars.
        /// </summary>
        private void UpdateScrollBars()
        {
            if (View != null)
            {
                if (vScroll != null)
                    UpdateScrollBar(View.VerticalScrollBar, vScroll);
                if (hScroll != null)
                   UpdateScrollBar(View.HorizontalScrollBar, hScroll);
            }
        }

        /// <summary>
        /// A disabled model only disables the bar, and the bar keeps its previous range and value.
        /// Minimum is never set, so it stays at the bar's own minimum.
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

        public static readonly DependencyProperty ToolProperty = DependencyProperty.Register(
                "Tool", typeof(Tool), typeof(ViewSurface), new PropertyMetadata(new PropertyChangedCallback(
                    OnToolChanged)));

        public Tool Tool
        {
            get {
                return (Tool)GetValue(ToolProperty);
            }
            set {
                SetValue(ToolProperty, value);
            }
        }

        /// <summary>
        /// The tool's own cursor, kept apart from the override so that clearing the override brings
        /// it back.
        /// </summary>
        private Style cursorStyle;
        private object cursorContent;

        private static void OnToolChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ViewSurface viewSurface = d as ViewSurface;
            viewSurface.OnToolChanged((Tool)e.NewValue, (Tool)e.OldValue);
        }
        
        /// <summary>
        /// The old tool is switched off before the new one is wired up. ViewSurface is assigned
        /// before SwitchOn, so the new tool can already reach this surface while it switches on.
        /// </summary>
        protected virtual void OnToolChanged(Tool newValue, Tool oldValue)
        {
            if (oldValue != null)
                oldValue.SwitchOff();
            if (newValue != null) {
                newValue.ViewSurface = this;
                newValue.SwitchOn();
            }
        }

        /// <summary>
        /// The override cursor takes precedence over the tool cursor whenever its style is
        /// non-null.
        /// </summary>
        private Style ovCursorStyle;
        private object ovCursorContent;

        /// <summary>
        /// The override is detected by its style alone, so an override with null style but some
        /// content falls back to the tool cursor. With no override and no Tool, CursorStyle and
        /// CursorContent are left as they are. For example, SetCursor called while Tool is null
        /// stores the values but does not show them.
        /// </summary>
        private void UpdateCursorStyle()
        {
            if (ovCursorStyle != null) {
                CursorStyle = ovCursorStyle;
                CursorContent = ovCursorContent;
                return;
            }
            if (this.Tool != null) {
                CursorStyle = cursorStyle;
                CursorContent = cursorContent;
            }
        }
        
        public void SetCursor(Style cursorStyle, object cursorContent)
        {
            this.cursorStyle = cursorStyle;
            this.cursorContent = cursorContent;
            UpdateCursorStyle();
        }
        
        /// <summary>
        /// Pass a null style to clear the override and return to the tool cursor.
        /// </summary>
        public void SetCursorOverride(Style cursorStyle, object cursorContent)
        {
            this.ovCursorStyle = cursorStyle;
            this.ovCursorContent = cursorContent;
            UpdateCursorStyle();
        }

        public static readonly DependencyProperty ViewServiceProperty = DependencyProperty.Register(
                "ViewService", typeof(IViewService), typeof(ViewSurface), new PropertyMetadata(new PropertyChangedCallback(
                    OnViewServiceChanged)));

        public IViewService ViewService
        {
            get {
                return (IViewService)GetValue(ViewServiceProperty);
            }
            set {
                SetValue(ViewServiceProperty, value);
            }
        }

        private static void OnViewServiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ViewSurface viewSurface = d as ViewSurface;
            viewSurface.OnViewServiceChanged((IViewService)e.NewValue, (IViewService)e.OldValue);
        }
        
        /// <summary>
        /// The new service receives a reference to this surface. The old service is not touched.
        /// </summary>
        protected virtual void OnViewServiceChanged(IViewService newValue, IViewService oldValue)
        {
            if (newValue != null)
                newValue.ViewSurface = this;
        }

        public static readonly DependencyProperty PagerContentProperty = DependencyProperty.Register(
                "PagerContent", typeof(object), typeof(ViewSurface), null);
        
        public object PagerContent
        {
            get {
                return GetValue(PagerContentProperty);
            }
            set {
                SetValue(PagerContentProperty, value);
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty ShowPagerProperty = DependencyProperty.Register(
                "ShowPager", typeof(bool), typeof(ViewSurface), new PropertyMetadata(true));
        
        public bool ShowPager
        {
            get {
                return (bool)GetValue(ShowPagerProperty);
            }
            set {
                SetValue(ShowPagerProperty, value);
            }
        }
        
        /// <summary>
        /// UpdateCursorStyle writes this property, so a value set directly is replaced on the next
        /// cursor update that reaches an assignment.
        /// </summary>
        public static readonly DependencyProperty CursorStyleProperty = DependencyProperty.Register(
                "CursorStyle", typeof(Style), typeof(ViewSurface), null);
        
        public Style CursorStyle
        {
            get {
                return (Style)GetValue(CursorStyleProperty);
            }
            set {
                SetValue(CursorStyleProperty, value);
            }
        }

        public static readonly DependencyProperty CursorContentProperty = DependencyProperty.Register(
                "CursorContent", typeof(object), typeof(ViewSurface), null);
        
        public object CursorContent
        {
            get {
                return GetValue(CursorContentProperty);
            }
            set {
                SetValue(CursorContentProperty, value);
            }
        }
        
        
        /// <summary>
        /// The metadata is null, so the default is false, which is the default for bool.
        /// </summary>
        public static readonly DependencyProperty ShowScrollBarsProperty = DependencyProperty.Register(
                "ShowScrollBars", typeof(bool), typeof(ViewSurface), null);

        public bool ShowScrollBars
        {
            get {
                return (bool)GetValue(ShowScrollBarsProperty);
            }
            set {
                SetValue(ShowScrollBarsProperty, value);
            }
        }
        
        /// <summary>
        /// These must match the TemplatePart names declared on the class and the names used in the
        /// control template.
        /// </summary>
        private const string VerticalScrollBarName = "VerticalScrollBar";
        private const string HorizontalScrollBarlName = "HorizontalScrollBar";
        private const string ViewLayerName = "ViewLayer";
        private const string AdornersLayerName = "AdornersLayer";
        private const string HitTestLayerName = "HitTestLayer";

        public ViewSurface()
            : base()
        {
            // Makes the default style keyed on this type supply the control template.
            DefaultStyleKey = typeof(ViewSurface);
        }

        /// <summary>
        /// These stay null until OnApplyTemplate finds the matching parts, and every use checks
        /// them for null.
        /// </summary>
        ScrollBar vScroll;
        ScrollBar hScroll;
        
        FrameworkElement viewLayer;
        Canvas adornersLayer;
        FrameworkElement hitTestLayer;
        
        /// <summary>
        /// This is null before the template is applied or when the template has no AdornersLayer
        /// part.
        /// </summary>
        public Canvas AdornersLayer
        {
            get {
                return adornersLayer;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            vScroll = GetTemplateChild(VerticalScrollBarName) as ScrollBar;
            
            if (vScroll != null)
                vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);
            
            hScroll = GetTemplateChild(HorizontalScrollBarlName) as ScrollBar;
            
            if (hScroll != null)
                hScroll.Scroll += new ScrollEventHandler(hScroll_Scroll);

            viewLayer = GetTemplateChild(ViewLayerName) as FrameworkElement;
            
            // Resizing the view layer recomputes the clips of both layers. The adorners layer is
            // re-clipped only in this pass.
            if (viewLayer != null)
                viewLayer.SizeChanged += (a, b) => UpdateClip();

            adornersLayer = GetTemplateChild(AdornersLayerName) as Canvas;

            hitTestLayer = GetTemplateChild(HitTestLayerName) as FrameworkElement;

            if (hitTestLayer != null) {
                hitTestLayer.MouseLeftButtonUp += hitTestLayer_MouseLeftButtonUp;
                hitTestLayer.MouseLeftButtonDown += hitTestLayer_MouseLeftButtonDown;
                hitTestLayer.MouseMove += hitTestLayer_MouseMove;
                hitTestLayer.MouseLeave += hitTestLayer_MouseLeave;
                hitTestLayer.MouseEnter += hitTestLayer_MouseEnter;
                hitTestLayer.MouseWheel += hitTestLayer_MouseWheel;
                hitTestLayer.MouseRightButtonDown += hitTestLayer_MouseRightButtonDown;
                hitTestLayer.MouseRightButtonUp += hitTestLayer_MouseRightButtonUp;
                // AllowDrop lets system drag-and-drop data arrive at hitTestLayer_Drop.
                hitTestLayer.AllowDrop = true;
                hitTestLayer.Drop += hitTestLayer_Drop;
            }
            
            // A View may have been set before the template existed, while the bars were still
            // null, so the bars are filled here.
            UpdateScrollBars();
        }

        /// <summary>
        /// The drop is ignored without a Tool. The position is taken relative to the view layer and
        /// passed to the drop service with the raw data.
        /// </summary>
        void hitTestLayer_Drop(object sender, DragEventArgs e)
        {
            if (Tool == null)
                return;
            Point point = e.GetPosition(viewLayer);
            IDropService dropService = Tool.Container.Resolve<IDropService>();
            dropService.DropFromSystem(e.Data, point);
        }

        void hitTestLayer_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Tool != null)
                Tool.MouseRightButtonUp(GetMouseData(e));
        }

        /// <summary>
        /// The event is marked handled only when a tool receives it. The matching button-up handler
        /// leaves its event unhandled.
        /// </summary>
        void hitTestLayer_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Tool != null) {
                Tool.MouseRightButtonDown(GetMouseData(e));
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// This is the reverse of UpdateScrollBar: the user's new bar position goes into the view's
        /// scroll model.
        /// </summary>
        private void vScroll_Scroll(object sender, ScrollEventArgs e)
        {
            View.VerticalScrollBar.Value = e.NewValue;
        }

        private void hScroll_Scroll(object sender, ScrollEventArgs e)
        {
            View.HorizontalScrollBar.Value = e.NewValue;
        }
        
        /// <summary>
        /// Positions are taken relative to View.UIElement, so tools receive coordinates in the
        /// view's space and not in the hit-test layer's.
        /// </summary>
        private MouseData GetMouseData(MouseEventArgs args)
        {
            return MouseHelper.GetMouseData(args, View.UIElement);
        }

        private void hitTestLayer_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void hitTestLayer_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void hitTestLayer_MouseMove(object sender, MouseEventArgs e)
        {
            if (Tool != null)
                Tool.MouseMove(GetMouseData(e));
        }
        
        /// <summary>
        /// Modifiers come from the global keyboard state when the event is handled, and each flag
        /// is a bitmask test. For example, with Shift and Control held, shift and control are true
        /// and alt is false.
        /// </summary>
        private KeyboardData GetKeyboardData(KeyEventArgs e)
        {
            return new KeyboardData(e.Key, (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift, (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt, (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);
        }
        
        /// <summary>
        /// Focus lets later key events reach OnKeyDown and OnKeyUp. Capturing the mouse keeps move
        /// and up events arriving at the layer when the pointer leaves it during a drag.
        /// </summary>
        private void hitTestLayer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Tool != null) {
                Focus();
                Tool.MouseDown(GetMouseData(e));
                UIElement element = sender as UIElement;
                if (element != null)
                    element.CaptureMouse();
            }
        }
        
        /// <summary>
        /// Time of the previous left-button up while a tool was active. It starts at DateTime's
        /// default, so the first click can never count as a double-click.
        /// </summary>
        DateTime clickTime;

        /// <summary>
        /// MouseUp runs before DoubleClick. For example, ups at 0 ms and 300 ms make the second one
        /// call MouseUp and then DoubleClick. clickTime is updated even after a double-click, so a
        /// third up within 400 ms of the second fires DoubleClick again.
        /// </summary>
        private void hitTestLayer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Tool != null) {
                Tool.MouseUp(GetMouseData(e));
                UIElement element = sender as UIElement;
                if (element != null)
                    element.ReleaseMouseCapture();
                if (DateTime.Now - clickTime < new TimeSpan(0, 0, 0, 0, 400))
                    Tool.DoubleClick(GetMouseData(e));
                clickTime = DateTime.Now;
            }
        }

        /// <summary>
        /// The wheel event is marked handled only when a tool takes it.
        /// </summary>
        private void hitTestLayer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Tool != null) {
                Tool.MouseWheel(GetMouseData(e));
                e.Handled = true;
            }
        }

        /// <summary>
        /// The tool decides whether the key event counts as handled through data.Handled. Without a
        /// tool, the event is left untouched.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (Tool != null) {
                KeyboardData data = GetKeyboardData(e);
                Tool.KeyUp(data);
                e.Handled = data.Handled;
            }
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (Tool != null) {
                KeyboardData data = GetKeyboardData(e);
                Tool.KeyDown(data);
                e.Handled = data.Handled;
            }
        }

        /// <summary>
        /// The base handler runs first, then the text goes to the tool, and the event is not marked
        /// handled here.
        /// </summary>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            if (Tool != null)
                Tool.TextInput(e.Text);
        }

        #region IViewSurface Members

        /// <summary>
        /// The point arrives in this control's coordinates and is moved into the view layer's.
        /// These drag methods need a Tool, because the drop service is resolved from its container.
        /// The object passed on is the one held by DragDropManager.
        /// </summary>
        public void OnDragEnter(Belrelio.Vector2D point, object dragObject)
        {
            var p = (Vector2D)TransformToVisual(viewLayer).Transform((Point)point);
            IDropService dropService = Tool.Container.Resolve<IDropService>();
            dropService.DragEnter(DragDropManager.DragObject, p);
        }

        public void OnDragLeave(Belrelio.Vector2D point, object dragObject)
        {
            var p = (Vector2D)TransformToVisual(viewLayer).Transform((Point)point);
            IDropService dropService = Tool.Container.Resolve<IDropService>();
            dropService.DragLeave(DragDropManager.DragObject, p);
        }

        /// <summary>
        /// Returns the service's DragOver result to the caller, so the drag can reflect what the
        /// drop service reports.
        /// </summary>
        public DragDropState OnDrag(Belrelio.Vector2D point,object dragObject)
        {
            var p = (Vector2D)TransformToVisual(viewLayer).Transform((Point)point);
            IDropService dropService = Tool.Container.Resolve<IDropService>();
            return dropService.DragOver(DragDropManager.DragObject, p);
        }

        public void OnDragEnd(Belrelio.Vector2D point,object dragObject)
        {
            // Focus is taken before the drop, so keys pressed afterwards reach the tool.
            Focus();
            var p = (Vector2D)TransformToVisual(viewLayer).Transform((Point)point);
            IDropService dropService = Tool.Container.Resolve<IDropService>();
            dropService.Drop(DragDropManager.DragObject, p);
        }

        #endregion
        
        /// <summary>
        /// Each layer is clipped to a rectangle at its origin with its actual size, so an 800x600
        /// layer gets Rect(0,0,800,600). The adorners layer is clipped only when the view layer
        /// exists.
        /// </summary>
        private void UpdateClip()
        {
            if (viewLayer != null) {
                viewLayer.Clip = new RectangleGeometry() {
                    Rect = new Rect(0, 0, viewLayer.ActualWidth, viewLayer.ActualHeight)        
                };
                if (adornersLayer != null) {
                    adornersLayer.Clip = new RectangleGeometry() {
                        Rect = new Rect(0, 0, adornersLayer.ActualWidth, adornersLayer.ActualHeight)        
                    };
                }
            }
        }
    }
}
