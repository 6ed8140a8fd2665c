/*
 * Renders a diagram page on an Android canvas and turns touch, stylus, mouse, pinch and
 * drag-and-drop input into calls on the document's current tool. Assigning DesignerModel cascades
 * down: it picks up the DocumentModel, whose view model becomes ViewModel, whose root element
 * becomes Page. At each level the view unsubscribes from the old object before subscribing to the
 * new one. Change notifications from these levels remove cached element entries from two reusable
 * drawing contexts and post a redraw. OnDraw then asks the view model to draw the background, the
 * content and the overlay, and content manipulation switches to a split static/dynamic path.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Android.Widget
{
    public class DiagramView : View, IDrawingView, ScaleGestureDetector.IOnScaleGestureListener, INotifyPropertyChanged
    {

        /// <summary>
        /// Both constructors run InternalInit, so a view inflated from layout XML and one rebuilt
        /// from a Java handle get the same setup.
        /// </summary>
        public DiagramView(Context context, IAttributeSet attrs = null)
            : base(context, attrs)
        {
            InternalInit();
        }

        public DiagramView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            InternalInit();
        }

        Belrelio.Diagrams.UI.DesignerModel designerModel;
        Belrelio.Diagrams.UI.DocumentModel documentModel;

        Belrelio.Drawing.PageViewModel viewModel;
        Belrelio.Diagrams.Page page;

        /// <summary>
        /// Set while OnDraw runs and around base.Invalidate; OnDraw and UpdateView do nothing while
        /// it is set.
        /// </summary>
        private bool inDraw = false;
        /// <summary>
        /// Duration of the last content draw in OnDraw; once it reaches maxDraw (30 seconds), the
        /// next frame takes the static/dynamic split path instead of the single-part path.
        /// </summary>
        private TimeSpan mainTimeDraw;

        /// <summary>
        /// True between StartContentManipulation and EndContentManipulation; it routes element
        /// invalidations to dynamicContext and makes OnDraw use the split path.
        /// </summary>
        private bool isContentManipulation = false;
        static TimeSpan maxDraw = new TimeSpan(0, 0, 0, 30);

        /// <summary>
        /// Position of the latest touch event, updated at the end of every OnTouchEvent call; the
        /// long-press check compares it with the down point.
        /// </summary>
        private Vector2D lastPoint;

        static TimeSpan clickSpan = new TimeSpan(0, 0, 1);
        DateTime clickTime;

        Vector2D longClickPoint;
        /// <summary>
        /// Incremented on each Down in the None state; a scheduled long press fires only if the
        /// counter still equals the value it captured, so a newer touch voids older timers.
        /// </summary>
        int longClickNumber = 1;

        private TouchState touchState = TouchState.None;
        /// <summary>
        /// None is idle; Mouse forwards a single pointer to the tool as mouse input; ReadyToZoom
        /// follows a second pointer after the tool action was cancelled; Zoom lasts from
        /// OnScaleBegin to OnScaleEnd.
        /// </summary>
        enum TouchState
        {
            None,
            Mouse,
            ReadyToZoom,
            Zoom
        }

        /// <summary>
        /// True from a single-pointer Down until any Up; once it is cleared, a pending long press
        /// does nothing.
        /// </summary>
        private bool longClickDown = false;


        /// <summary>
        /// These contexts are reused across frames: mainContext gets the single-part or static
        /// draw, and dynamicContext gets the dynamic part. page_Invalidated removes an element from
        /// one of them, and Clear empties them when the whole content must be drawn again.
        /// </summary>
        DrawingContextOpt mainContext = new DrawingContextOpt();
        DrawingContextOpt dynamicContext = new DrawingContextOpt();

        private Android.Graphics.Color backgroundColor = Android.Graphics.Color.ParseColor("#00ECECEC");

        private void InternalInit()
        {
            // With a software layer, all drawing of this view goes through the software renderer
            // instead of hardware acceleration.
            SetLayerType(LayerType.Software, null);
            // The view itself is the scale listener, so pinch gestures arrive at OnScaleBegin,
            // OnScale and OnScaleEnd.
            scaleDetector = new ScaleGestureDetector(Context, this);
            Focusable = true;
            // Focusable in touch mode lets the RequestFocus call in OnTouchEvent succeed while the
            // device is in touch mode.
            FocusableInTouchMode = true;
        }

        public double Dpi
        {
            get
            {
                return (int)this.Resources.DisplayMetrics.DensityDpi;
            }
        }

        public double AdornerScale
        {
            get
            {
                // Example: at 480 dpi the scale is 480 / 96 * 0.6 = 3.0.
                return Dpi / 96.0 * 0.6;
            }
        }

        public Belrelio.Diagrams.UI.DesignerModel DesignerModel
        {
            get
            {
                return designerModel;
            }
            set
            {
                // Unsubscribing before the equality check means reassigning the same model leaves
                // one subscription, not two.
                if (designerModel != null)
                {
                    designerModel.PropertyChanged -= designerModel_PropertyChanged;
                }
                if (designerModel != value)
                {
                    designerModel = value;
                }
                if (designerModel != null)
                {
                    this.designerModel.PropertyChanged += designerModel_PropertyChanged;
                    // Pulling DocumentModel here cascades down to ViewModel and Page; assigning
                    // null clears the whole chain.
                    this.DocumentModel = designerModel.DocumentModel;
                }
                else
                {
                    this.DocumentModel = null;
                }
                RaisePropertyChanged("DesignerModel");
            }
        }

        private void designerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps the view on the designer's current document whenever the designer switches
            // documents.
            if (e.PropertyName == "DocumentModel")
            {
                this.DocumentModel = DesignerModel.DocumentModel;
            }
        }

        public Belrelio.Diagrams.UI.DocumentModel DocumentModel
        {
            get
            {
                return documentModel;
            }
            set
            {
                // Handlers are rewired only on a real change; assigning the same model again does
                // nothing.
                if (documentModel != value)
                {
                    if (documentModel != null)
                    {
                        documentModel.PropertyChanged -= documentModel_PropertyChanged;
                    }
                    documentModel = value;
                    if (documentModel != null)
                    {
                        documentModel.PropertyChanged += documentModel_PropertyChanged;
                        // The cast reads the document's view model as the concrete PageViewModel; a
                        // different runtime type throws InvalidCastException.
                        this.ViewModel = (Belrelio.Drawing.PageViewModel)documentModel.ViewModel;
                    }
                    else
                    {
                        this.ViewModel = null;
                    }
                }
            }
        }

        private void documentModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ViewModel":
                    this.ViewModel = (Belrelio.Drawing.PageViewModel)DocumentModel.ViewModel;
                    break;
                case "Theme":
                    // A new theme changes the look of every element that takes its style.
                    mainContext.Clear();
                    PostInvalidate();
                    break;
                default:
                    break;
            }
        }

        internal Belrelio.Drawing.PageViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                if (viewModel != value)
                {
                    // The detach runs in order: stop listening, drop the page subscriptions
                    // through Page = null, then remove this view as the old model's drawing view.
                    if (viewModel != null)
                    {
                        this.viewModel.PropertyChanged -= ViewModel_PropertyChanged;

                        this.Page = null;

                        viewModel.DrawingView = null;
                    }
                    viewModel = value;
                    if (viewModel != null)
                    {
                        viewModel.PropertyChanged += ViewModel_PropertyChanged;

                        // The root element must be a Page; the cast throws otherwise.
                        Page = (Belrelio.Diagrams.Page)viewModel.GetRootElement();

                        // Registers this view as the new model's drawing view, through the
                        // IDrawingView this class implements.
                        viewModel.DrawingView = this;
                    }
                    else
                    {
                        this.Page = null;
                    }
                    PostInvalidate();
                }
            }
        }



        internal Belrelio.Diagrams.Page Page
        {
            get
            {
                return page;
            }
            set
            {
                // Removal works with a new delegate instance because delegates compare by target
                // and method.
                if (page != null)
                {
                    page.PropertyChanged -= new PropertyChangedEventHandler(page_PropertyChanged);
                    page.ReceiveNotification -= page_ReceiveNotification;
                }
                page = value;
                if (page != null)
                {
                    page.PropertyChanged += new PropertyChangedEventHandler(page_PropertyChanged);
                    page.ReceiveNotification += page_ReceiveNotification;

                    // Cached entries in mainContext belong to the previous page, so they are
                    // dropped.
                    mainContext.Clear();
                }
                PostInvalidate();
            }
        }

        // The page's own Invalidated tells only of the page; the invalidations of its elements
        // come up through ReceiveNotification.
        void page_ReceiveNotification(object sender, Belrelio.AutomatedNotification e)
        {
            if (e is InvalidateNotification invalidate)
                page_Invalidated(sender, invalidate);
            // A new style name (or any other stored value) may change how the element looks.
            else if (e is Belrelio.PropertyChangedNotification changed && changed.Source is IDrawingElement element)
                page_Invalidated(sender, new InvalidateNotification(element, InvalidateMode.Visuals));
        }

        void LayoutManager_LayoutInvalidated(object sender, EventArgs e)
        {
            this.PostInvalidate();
        }

        void page_Invalidated(object sender, InvalidateNotification e)
        {
            // This matches OnDraw: during content manipulation elements are drawn through
            // dynamicContext, otherwise through mainContext, so the entry is removed from the
            // context that cached it.
            if (isContentManipulation)
            {
                this.dynamicContext.RemoveObject(e.Element);
            }
            else
            {
                this.mainContext.RemoveObject(e.Element);
            }
            PostInvalidate();
        }

        void page_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
        /// <summary>
        /// While the base call runs, inDraw is true, so OnDraw and UpdateView entered during it
        /// return without acting.
        /// </summary>
        public override void Invalidate()
        {
            inDraw = true;
            base.Invalidate();
            inDraw = false;
        }
        /// <summary>
        /// Every view model property change schedules a redraw.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PostInvalidate();
        }

        public ToolboxItem DragToolboxItem { get; set; }

        public override bool OnDragEvent(DragEvent e)
        {
            // Only clips carrying the toolbox item label are handled here; other drags go to the
            // base class. Returning true on Started keeps this view receiving the drag's later
            // events.
            if (e.ClipDescription != null && e.ClipDescription.Label == "GrapholiteToolboxItem")
            {
                switch (e.Action)
                {
                    case DragAction.Started:
                        return true;
                    case DragAction.Drop:
                        // Location events are not forwarded, so the drop service gets DragEnter
                        // and Drop together at the drop point in view coordinates. DragToolboxItem
                        // must be set by whoever starts the drag.
                        this.DesignerModel.DocumentModel.DropService.DragEnter(DragToolboxItem, new Vector2D(e.GetX(), e.GetY()));
                        this.DesignerModel.DocumentModel.DropService.Drop(DragToolboxItem, new Vector2D(e.GetX(), e.GetY()));
                        return true;
                    case DragAction.Ended:
                        return true;
                    default:
                        break;
                }

            }
            return base.OnDragEvent(e);
        }

        public void ZoomIn()
        {
            if (ViewModel != null)
            {
                // Zooms around the centre of the client area by 10%; for example, scale 2.0
                // becomes 2.2.
                this.ViewModel.ChangeZoom(ViewModel.ClientSize / 2, this.ViewModel.Zoom.Scale * 1.1);
            }
        }
        public void ZoomOut()
        {
            if (ViewModel != null)
            {
                // Scale 2.0 becomes 1.8; ZoomIn followed by ZoomOut gives 0.99 of the starting
                // scale.
                this.ViewModel.ChangeZoom(ViewModel.ClientSize / 2, this.ViewModel.Zoom.Scale * 0.9);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (ViewModel != null && !inDraw)
            {
                inDraw = true;

                // The client size is refreshed on every frame, and ZoomIn and ZoomOut use half of
                // it as the zoom centre.
                ViewModel.ClientSize = new Vector2D(Width, Height);

                canvas.ClipRect(-20000, -20000, 20000, 20000);

                DesignerModel.DocumentModel.Update();
                canvas.Save();
                // The reusable contexts draw onto this frame's canvas and are detached again after
                // the overlay.
                mainContext.Canvas = canvas;
                dynamicContext.Canvas = canvas;

                // The background and the overlay each use a short-lived context that is disposed
                // right after use.
                using (var gc = new DrawingContext(canvas))
                {
                    DesignerModel.DocumentModel.ViewModel.DrawBackground(gc);
                }
                // The single-part path runs only when no content manipulation is active and the
                // previous draw took under 30 seconds. Example: a 31-second draw sends the next
                // frame down the split path, and frames stay there until a split draw takes under
                // 30 seconds.
                if (!isContentManipulation && mainTimeDraw < maxDraw)
                {
                    var d = DateTime.Now;
                    DesignerModel.DocumentModel.ViewModel.DrawView(mainContext, ViewPart.Background);
                    mainTimeDraw = DateTime.Now - d;
                }
                else
                {
                    var d = DateTime.Now;
                    DesignerModel.DocumentModel.ViewModel.DrawView(mainContext, ViewPart.StaticPart);
                    DesignerModel.DocumentModel.ViewModel.DrawView(dynamicContext, ViewPart.DynamicPart);
                    mainTimeDraw = DateTime.Now - d;
                }
                using (var gc = new DrawingContext(canvas))
                    DesignerModel.DocumentModel.ViewModel.DrawOverlay(gc);
                // Detaching the canvas here keeps the long-lived contexts from holding it after
                // OnDraw returns.
                mainContext.Canvas = null;
                dynamicContext.Canvas = null;
                canvas.Restore();

                inDraw = false;
            }
        }

        public void StartContentManipulation()
        {
            this.isContentManipulation = true;

            // Both caches are emptied so the manipulated content is redrawn through the split path
            // from scratch.
            mainContext.Clear();
            dynamicContext.Clear();
        }

        public void EndContentManipulation()
        {
            this.isContentManipulation = false;
            // Only mainContext is cleared, so the next frame redraws all content into it;
            // dynamicContext keeps its entries.
            mainContext.Clear();

        }

        public void StartViewManipulation(bool useAnimation)
        {
        }

        public void EndViewManipulation()
        {
        }

        public void UpdateView()
        {
            // Posts a redraw unless a draw or an Invalidate call is in progress.
            if (!inDraw)
                PostInvalidate();
        }

        MousePointerType CurrentToolType(MotionEvent e)
        {
            // Only the first pointer decides: a stylus maps to Pen, a mouse to Mouse, and a
            // finger, eraser or unknown tool to Touch.
            switch (e.GetToolType(0))
            {
                case MotionEventToolType.Stylus:
                    return MousePointerType.Pen;
                case MotionEventToolType.Mouse:
                    return MousePointerType.Mouse;
                default:
                    return MousePointerType.Touch;
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (this.ViewModel != null)
            {
                var p = new Vector2D(e.GetX(), e.GetY());
                PointerType = CurrentToolType(e);
                // Any Up ends a pending long press, whatever the touch state.
                if (e.Action == MotionEventActions.Up)
                {
                    longClickDown = false;
                }
                switch (touchState)
                {
                    case TouchState.None:
                        if (e.Action == MotionEventActions.Down)
                        {
                            if (!this.IsFocused)
                                this.RequestFocus();
                            // Each Down in this state voids earlier long-press timers, including a
                            // Down with several pointers.
                            longClickNumber++;
                            if (e.PointerCount == 1)
                            {
                                longClickPoint = p;
                                this.longClickDown = true;
                                int lc = longClickNumber;
                                // The long press fires Holding after 400 ms only if no newer Down
                                // arrived, the pointer is still down, and the latest position is
                                // within 10 px of the down point on each axis. Example: a down at
                                // (100, 100) with a last move at (109, 100) fires; (110, 100) does
                                // not.
                                Handler.PostDelayed(() =>
                                {
                                    if (lc != longClickNumber || !longClickDown)
                                        return;
                                    if (Math.Abs(longClickPoint.X - lastPoint.X) >= 10
                                        || Math.Abs(longClickPoint.Y - lastPoint.Y) >= 10)
                                        return;
                                    if (DocumentModel != null)
                                    {
                                        if (DocumentModel.Tool != null)
                                        {
                                            DocumentModel.Tool.Holding(new Belrelio.Drawing.MouseData(longClickPoint, false, false, false, CurrentToolType(e), false, 0));
                                            Invalidate();
                                        }
                                    }
                                }, 400);
                                // The tool gets MouseDown right away, before the timer runs;
                                // Holding may follow later as a separate call.
                                DocumentModel.Tool.MouseDown(new Belrelio.Drawing.MouseData(p, false, false, false, CurrentToolType(e), false, 0));
                                touchState = TouchState.Mouse;
                                this.lastPoint = p;
                                clickTime = DateTime.Now;
                            }
                            else
                            {
                                // A Down with more than one pointer starts no mouse action, and
                                // any pending tool action is cancelled ahead of a pinch.
                                touchState = TouchState.ReadyToZoom;
                                DocumentModel.Tool.MouseCancel(new Belrelio.Drawing.MouseData(p, false, false, false, MousePointerType.Touch, false, 0));
                            }
                        }
                        break;
                    case TouchState.Mouse:
                        {
                            switch (e.Action)
                            {
                                case MotionEventActions.Down:
                                    // A second Down during a mouse gesture cancels the tool action
                                    // and waits for the pinch.
                                    DocumentModel.Tool.MouseCancel(new Belrelio.Drawing.MouseData(p, false, false, false, CurrentToolType(e), false, 0));
                                    touchState = TouchState.ReadyToZoom;
                                    break;
                                case MotionEventActions.Up:
                                    DocumentModel.Tool.MouseUp(new Belrelio.Drawing.MouseData(p, false, false, false, CurrentToolType(e), false, 0));
                                    touchState = TouchState.None;
                                    break;
                                case MotionEventActions.Move:
                                    DocumentModel.Tool.MouseMove(new Belrelio.Drawing.MouseData(p, false, false, false, CurrentToolType(e), false, 0));
                                    break;
                            }
                        }
                        break;
                    case TouchState.ReadyToZoom:
                        if (e.Action == MotionEventActions.Up)
                        {
                            // Releasing from the pre-zoom state returns to None, since the tool
                            // action was already cancelled.
                            touchState = TouchState.None;
                        }
                        else if (e.Action == MotionEventActions.Cancel)
                        {
                            DocumentModel.Tool.MouseCancel(new Belrelio.Drawing.MouseData(p, false, false, false, MousePointerType.Touch, false, 0));
                            touchState = TouchState.None;
                        }
                        break;
                }
                // Recorded after the state switch, so the long-press timer compares against the
                // newest position.
                lastPoint = p;

                Invalidate();
                // Every event also feeds the scale detector, which may call OnScaleBegin, OnScale
                // and OnScaleEnd during this call; its result becomes the return value.
                return scaleDetector.OnTouchEvent(e);
            }
            return false;
        }

        Vector2D scaleLastPoint;

        /// <summary>
        /// Aborts the active gesture and returns to None: a mouse action is cancelled at the origin
        /// point, a zoom ends through EndGesture, and a pending zoom just resets.
        /// </summary>
        public void MouseCancel()
        {
            switch (touchState)
            {
                case TouchState.None:
                    break;
                case TouchState.Mouse:
                    DocumentModel.Tool.MouseCancel(new Belrelio.Drawing.MouseData(new Vector2D(), false, false, false, MousePointerType.Touch, false, 0));
                    touchState = TouchState.None;
                    break;
                case TouchState.ReadyToZoom:
                    touchState = TouchState.None;
                    break;
                case TouchState.Zoom:
                    this.DocumentModel.Tool.EndGesture();
                    touchState = TouchState.None;
                    break;
                default:
                    break;
            }
        }

        public bool IsScaling { get; private set; }

        public MousePointerType PointerType { get; private set; }

        public IHitTestContext HitTestContext
        {
            get
            {
                // Created on first access and reused afterwards.
                if (this.hitTestContext == null)
                    this.hitTestContext = new HitTestContext();
                return this.hitTestContext;
            }
        }

        HitTestContext hitTestContext;

        ScaleGestureDetector scaleDetector;


        float beginZoom = 1;

        public bool OnScaleBegin(ScaleGestureDetector detector)
        {
            // Coming from Mouse or None, a tool action may still be open, so it is cancelled;
            // ReadyToZoom has already cancelled it.
            if (touchState != TouchState.ReadyToZoom)
            {
                DocumentModel.Tool.MouseCancel(new Belrelio.Drawing.MouseData(new Vector2D(), false, false, false, MousePointerType.Touch, false, 0));
            }
            touchState = TouchState.Zoom;
            this.DocumentModel.Tool.StartGesture(GestureType.Zoom);
            touchState = TouchState.Zoom;
            beginZoom = (float)this.ViewModel.Zoom.Scale;
            IsScaling = true;
            // Resets the baseline so the first ratio in OnScale is taken against 1.
            lastScaleFactor = 1;
            scaleLastPoint = new Vector2D(detector.FocusX, detector.FocusY);
            return true;
        }

        float lastScaleFactor = 1;

        public bool OnScale(ScaleGestureDetector detector)
        {
            Vector2D p = new Vector2D(detector.FocusX, detector.FocusY);
            Vector2D d = p - scaleLastPoint;
            // Because OnScale returns false, the detector keeps accumulating, so ScaleFactor stays
            // relative to the gesture start. Dividing by the previous factor gives the change
            // since the last call. Example: factors 1.10 then 1.21 send 1.10 and then 1.21 / 1.10
            // = 1.10.
            float f = detector.ScaleFactor;
            DocumentModel.Tool.GestureDelta(new GestureData(p, d, (double)(f / lastScaleFactor)));
            lastScaleFactor = f;
            scaleLastPoint = p;
            return false;
        }

        public void OnScaleEnd(ScaleGestureDetector detector)
        {
            IsScaling = false;
            this.DocumentModel.Tool.EndGesture();
            // Back to None, so the next Down starts a new touch.
            touchState = TouchState.None;
        }
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied first so it cannot become null between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing DesignerModel cascades down: the view unsubscribes from the designer,
                // document, view model and page, and is removed as the view model's drawing view.
                DesignerModel = null;
                scaleDetector = null;
            }
            base.Dispose(disposing);
        }

        public void InvalidateView()
        {
            // Same as UpdateView but without the inDraw check.
            PostInvalidate();
        }
    }
}
