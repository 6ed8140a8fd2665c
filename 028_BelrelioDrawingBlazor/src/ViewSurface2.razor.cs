/*
 * Hosts a drawing view model in a Blazor component that stacks several surfaces over one
 * fixed-position div. SkiaMode decides whether the main HTML canvas or a SkiaSharp GL view is
 * visible. An optional SVG scene layer sits above it, then either an SVG or a canvas adorner
 * layer. Pointer and wheel events go to the view service's current tool and then invalidate the
 * view. Invalidation sets dirty flags and forces a render. After each render, RePaint draws
 * through script canvas interop or asks the GL view to repaint, which calls back into
 * OnPaintSurfaceMain.
 */
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using Belrelio.Drawing.Svg;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using SkiaSharp;
using SkiaSharp.Views.Blazor;
using System;
using System.Linq;
using System.Runtime.InteropServices.JavaScript;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Blazor
{
  using ElementReference = Microsoft.AspNetCore.Components.ElementReference;

  /// <summary>
  /// UpdateClientSize registers this instance as the view model's DrawingView, so the view model
  /// holds it through the IDrawingView members.
  /// </summary>
  public class ViewSurface2: ComponentBase, IDrawingView
  {
    [Inject]
    IJSRuntime JsRuntime { get; set; }

    [Parameter]
    public int Width { get; set; }

    [Parameter]
    public int Height { get; set; }

    /// <summary>
    /// Backing-store factor: canvases get Width×ratio by Height×ratio pixels while their CSS size
    /// stays Width by Height. For example, 800 wide at 1.5 gives 1200 canvas pixels.
    /// </summary>
    [Parameter]
    public double DevicePixelRatio { get; set; }

    /// <summary>
    /// When set, SvgScene draws the content and the main canvas draws only the background.
    /// </summary>
    [Parameter]
    public bool SvgMode { get; set; }

    /// <summary>
    /// When set, adorners are emitted as SVG through DrawAdorners and no adorner canvas is
    /// rendered.
    /// </summary>
    [Parameter]
    public bool SvgAdorners { get; set; }


    /// <summary>
    /// Shows the GL view instead of the main canvas and suppresses both the SVG scene layer and
    /// AdornerPaint; the overlay is then drawn inside OnPaintSurfaceMain.
    /// </summary>
    [Parameter]
    public bool SkiaMode { get; set; }

    [Parameter]
    public bool SkiaUseAdorenersCanvas { get; set; } = true;

    /// <summary>
    /// During a manipulation, DrawScene replays a recorded picture under a transform instead of
    /// redrawing the view.
    /// </summary>
    [Parameter]
    public bool SkiaSmartOptimization { get; set; }

    private IViewService viewService;
    /// <summary>
    /// Setting this moves the PropertyChanged subscription to the new service and copies its view
    /// model.
    /// </summary>
    [Parameter]
    public IViewService ViewService
    {
      get
      {
        return viewService;
      }
      set
      {
        if (viewService != value)
        {
          if (viewService != null)
          {
            // Clearing ViewModel first detaches the UpdateScrollBars handler from the old
            // service's model.
            ViewModel = null;
            viewService.PropertyChanged -= ViewService_PropertyChanged;
          }

          viewService = value;

          if (viewService != null)
          {
            ViewModel = viewService.ViewModel;
            viewService.PropertyChanged += ViewService_PropertyChanged;
          }
        }
        // Runs on every assignment, even with the same instance, so each parameter set from the
        // parent re-enables rendering.
        StateHasReallyChanged();
      }
    }

    /// <summary>
    /// Render gate: ShouldRender returns this flag and OnAfterRender clears it, so a plain
    /// StateHasChanged renders nothing until StateHasReallyChanged or InvalidateView sets it again.
    /// </summary>
    private bool _shouldRender = true;

    protected override bool ShouldRender()
    {
      return _shouldRender;
    }

    protected override void OnAfterRender(bool firstRender)
    {
      _shouldRender = false;
    }

    protected void StateHasReallyChanged()
    {
      _shouldRender = true;
      StateHasChanged();
    }

    /// <summary>
    /// Only a replaced view model is followed; the ViewModel setter moves the UpdateScrollBars
    /// subscription.
    /// </summary>
    private void ViewService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "ViewModel")
        this.ViewModel = viewService.ViewModel;

    }

    private DrawingViewModel viewModel;
    /// <summary>
    /// The UpdateScrollBars subscription follows the model. A new non-null model immediately
    /// receives the current client size and triggers a full invalidation.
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
          {
            viewModel.UpdateScrollBars -= view_UpdateScrollBars;
          }
          viewModel = value;
          if (viewModel != null)
          {
            viewModel.UpdateScrollBars += view_UpdateScrollBars;
            UpdateClientSize();
            UpdateScrollBars();
          }
        }
      }
    }

    private void UpdateScrollBars()
    {
      InvalidateView(true, true);
      if (SvgMode)
        StateHasChanged();
    }

    private void view_UpdateScrollBars(object sender, EventArgs e)
    {
      UpdateScrollBars();
    }

    private HitTestContextTemp hitContext = new HitTestContextTemp();

    /// <summary>
    /// The canvas script module must load before any canvas painting; RePaint skips until it is
    /// set. It loads only under WebAssembly: under server rendering the canvas stays unpainted and
    /// the SVG layers draw the view.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
      if (OperatingSystem.IsBrowser())
        canvasInterop = await JSHost.ImportAsync("HtmlCanvasInterop", "../_content/Belrelio.Drawing.Blazor/htmlcanvas.js");
      await base.OnInitializedAsync();
    }

    /// <summary>
    /// Width and Height may change with each parameter set, so they are pushed to the view model
    /// here.
    /// </summary>
    protected override void OnParametersSet()
    {
      // Don't forget to call the base class implementation.
      base.OnParametersSet();
      UpdateClientSize();
    }

    /// <summary>
    /// ClientSize is in CSS pixels: 800 by 600 gives (800, 600) whatever the DevicePixelRatio is.
    /// </summary>
    private void UpdateClientSize()
    {
      if (ViewModel != null)
      {
        ViewModel.DrawingView = this;
        ViewModel.ClientSize = new Vector2D(Width, Height);
        InvalidateView(true, true);
      }
    }

    /// <summary>
    /// The device pixel ratio is applied by TransformForScreen, not through Dpi or AdornerScale,
    /// which stay fixed.
    /// </summary>
    public double Dpi => 96;

    public double AdornerScale => 1;

    public IHitTestContext HitTestContext => hitContext;

    public void InvalidateView()
    {
      InvalidateView(true, true);
    }

    /// <summary>
    /// Both flags start true so the first RePaint after the canvases and the script module are
    /// ready draws every layer; RePaint clears them.
    /// </summary>
    bool mainInvalidate = true;
    bool adornerInvalidate = true;

    private void InvalidateView(bool main, bool adorners)
    {
      StateHasReallyChanged();
      if (main)
        mainInvalidate = true;
      if (adorners)
        adornerInvalidate = true;
    }

    /// <summary>
    /// DrawScene reads this flag; with SkiaSmartOptimization a recorded picture is replayed until
    /// EndViewManipulation.
    /// </summary>
    public void StartViewManipulation(bool useAnimation)
    {
      inViewManipulation = true;
    }

    public void EndViewManipulation()
    {
      // Disposing and nulling the picture makes the next manipulation record a fresh one and the
      // next paint draw the scene in full.
      inViewManipulation = false;
      if (scenePicture != null)
      {
        scenePicture.Dispose();
        scenePicture = null;
      }
      InvalidateView(true, true);
    }

    public void StartContentManipulation()
    {
      inContentManipulation = true;
    }

    public void EndContentManipulation()
    {
      inContentManipulation = false;
      if (scenePicture != null)
      {
        scenePicture.Dispose();
        scenePicture = null;
      }
      InvalidateView(true, true);
    }


    private bool inViewManipulation;
    private bool inContentManipulation;

    private ElementReference rootElement;

    private SKGLView skiaMainCanvas;
    /// <summary>
    /// Stays null until the script module is imported under WebAssembly; RePaint skips while it is
    /// null.
    /// </summary>
    private JSObject canvasInterop;
    /// <summary>
    /// Only checked for null as a sign the canvas exists; drawing finds the canvas through the
    /// "#mainCanvas" selector.
    /// </summary>
    private ElementReference? mainCanvas;
    private ElementReference? adornerCanvas;

    /// <summary>
    /// One context is reused by every GL paint; DrawScene points its Canvas at a recorder and back.
    /// </summary>
    SkiaDrawingContext context = new SkiaDrawingContext(3);

    DateTime frameTime;

    /// <summary>
    /// Client coordinates work as view coordinates because the root div is fixed at the page's
    /// top-left corner.
    /// </summary>
    public static MouseData GetMouseData(PointerEventArgs args)
    {
      return new MouseData(new Vector2D(args.ClientX, args.ClientY),
        args.ShiftKey, args.AltKey, args.CtrlKey, MousePointerType.Mouse, false, 0, 0);
    }

    public static MouseData GetMouseData(WheelEventArgs args)
    {
      // Wheel deltas are negated before being passed on, so DeltaY 120 arrives as -120.
      return new MouseData(new Vector2D(args.ClientX, args.ClientY),
        args.ShiftKey, args.AltKey, args.CtrlKey, MousePointerType.Mouse, false, -args.DeltaY, -args.DeltaX);
    }

    bool HasTool
    {
      get
      {
        // False when either the view service or its tool is null.
        return ViewService?.Tool != null;
      }
    }

    /// <summary>
    /// Dereferences ViewService directly, so call it only after HasTool has been checked.
    /// </summary>
    Tool Tool => ViewService.Tool;



    public MousePointerType PointerType => MousePointerType.Mouse;



    private void OnPointerDown(PointerEventArgs args)
    {
      if (HasTool)
      {
        Tool.MouseDown(GetMouseData(args));

        // Capturing the pointer on the root div keeps move and up events coming when the pointer
        // leaves the surface; OnPointerUp releases it.
        JsUtils.CaptureMouse(JsRuntime, rootElement, args.PointerId);

        InvalidateView(false, true);
      }
    }

    private void OnPointerMove(PointerEventArgs args)
    {
      if (HasTool)
      {
        Tool.MouseMove(GetMouseData(args));
      }

      // Invalidates even when no tool is set.
      InvalidateView(false, true);
    }

    private void OnPointerUp(PointerEventArgs args)
    {
      if (HasTool)
      {
        Tool.MouseUp(GetMouseData(args));
        JsUtils.ReleaseMouse(JsRuntime, rootElement, args.PointerId);

        InvalidateView(false, true);
      }
    }

    private void OnWheel(WheelEventArgs args)
    {
      if (HasTool)
      {
        Tool.MouseWheel(GetMouseData(args));
      }

      InvalidateView(false, true);
    }




    /// <summary>
    /// Called by SKGLView only after Invalidate, because its render loop is off. Order matters: the
    /// scale is applied first, then the Width×Height fill in CSS units, the scene, and the overlay
    /// on top; the transform ends before EndDraw.
    /// </summary>
    private void OnPaintSurfaceMain(SKPaintGLSurfaceEventArgs e)
    {
      if (viewService != null)
      {
        context.StartDraw(e.Surface.Canvas, true);
        bool transformed = TransformForScreen(context);

        context.DrawRectangle(new Vector2D(0, 0), new Vector2D(Width, Height), 0,
          FillPattern.LightGray, null);

        DrawScene(context, true, e.Surface.Canvas);

        viewService.ViewModel.DrawOverlay(context);

        if (transformed)
          context.EndTransform();

        context.EndDraw();
      }

    }

    /// <summary>
    /// Returns whether the caller must call EndTransform. At ratio 2, an 800×600 logical drawing
    /// fills a 1600×1200 surface; at ratio 1 no transform is pushed.
    /// </summary>
    private bool TransformForScreen(IDrawingContext context)
    {
      if (DevicePixelRatio != 1)
      {
        context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(DevicePixelRatio)));
        return true;
      }
      return false;
    }

    private void SvgSceneRender()
    {
    }

    /// <summary>
    /// Painting happens after render, so the canvases of this render are already in the DOM.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
      RePaint();
      await base.OnAfterRenderAsync(firstRender);
    }

    private void RePaint()
    {
      // Nothing is painted until a view model exists, the main canvas is captured, and the script
      // module is loaded.
      if (viewService?.ViewModel == null || mainCanvas == null || canvasInterop == null)
        return;

      // MainPaint runs when either flag is set, so an adorner-only invalidation also redraws the
      // main layer; the flags differ only in whether AdornerPaint runs.
      if (mainInvalidate || adornerInvalidate)
      {
        MainPaint();
        // The adorner canvas exists only without SvgAdorners, and in SkiaMode the overlay is drawn
        // by OnPaintSurfaceMain instead.
        if (adornerInvalidate && !SvgAdorners && !SkiaMode)
          AdornerPaint();
        mainInvalidate = false;
        adornerInvalidate = false;
      }

    }

    private void AdornerPaint()
    {
      if (viewService?.ViewModel != null)
      {
        var htmlContext = new HtmlCanvas();
        htmlContext.SetContext("#adornerCanvas");
        htmlContext.SetAlpha(1);
        // The clear covers the backing store in device pixels, while the overlay is drawn in CSS
        // units under TransformForScreen.
        htmlContext.ClearRect(0, 0, (int)(Width * DevicePixelRatio), (int)(Height * DevicePixelRatio));
        HtmlCanvasContext context = new HtmlCanvasContext(htmlContext);

        bool transformed = TransformForScreen(context);

        viewService.ViewModel.DrawOverlay(context);

        if (transformed)
          context.EndTransform();
      }
    }

    private void MainPaint()
    {
      if (viewService?.ViewModel != null)
      {
        // In Skia mode painting is deferred to the GL view's OnPaintSurface callback.
        if (SkiaMode)
        {
          skiaMainCanvas?.Invalidate();
        }
        else
        {
          HtmlCanvas canvas = new HtmlCanvas();
          canvas.SetContext("#mainCanvas");
          canvas.SetAlpha(1);
          canvas.ClearRect(0, 0, (int)(Width * DevicePixelRatio), (int)(Height * DevicePixelRatio));
          HtmlCanvasContext context = new HtmlCanvasContext(canvas);

          bool transformed = TransformForScreen(context);

          viewService.ViewModel.DrawBackground(context);
          // In SVG mode the content comes from SvgScene, so the canvas gets only the background.
          if (!SvgMode)
            viewService.ViewModel.DrawView(context, ViewPart.All);


          if (transformed)
            context.EndTransform();
        }
      }
    }

    /// <summary>
    /// Recorded at the start of a manipulation, together with the scale and origin in effect at
    /// that moment, which the replay transform compares against.
    /// </summary>
    SKPicture scenePicture;
    double startScale = 0;
    Vector2D startOrigin;

    private void DrawScene(SkiaDrawingContext context, bool drawBackgound, SKCanvas mainCanvas)
    {
      if (viewService?.ViewModel != null)
      {
        // viewService.Update runs before anything is drawn, so the drawing reflects the latest
        // state.
        viewService.Update();

        if (drawBackgound)
          viewService.ViewModel.DrawBackground(context);

        // The else belongs to the inner if. The view is drawn in full unless a manipulation is in
        // progress and SkiaSmartOptimization is on.
        if (!SvgMode)
          if (!(inViewManipulation || inContentManipulation) || !SkiaSmartOptimization)
          {
            viewService.ViewModel.DrawView(context, ViewPart.All);
          }
          else
          {
            // Recording happens once per manipulation; later frames only replay the picture.
            if (scenePicture == null)
            {
              startScale = ViewModel.Zoom.Scale;
              startOrigin = ViewModel.Origin;
              using (SKPictureRecorder recorder = new SKPictureRecorder())
              {
                using (SKCanvas canvas = recorder.BeginRecording(new SKRect(0, 0, Width, Height)))
                {
                  // The shared context is pointed at the recorder canvas, then restored to the
                  // main canvas before EndRecording.
                  context.Canvas = canvas;
                  // While recording, the drawing is scaled by 1/DevicePixelRatio, e.g. 0.5 at
                  // ratio 2.
                  context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(1.0 / DevicePixelRatio)));
                  // A content manipulation records only the content, because its adorners are
                  // drawn live after the replay.
                  if (inContentManipulation)
                    viewService.ViewModel.DrawView(context, ViewPart.Content);
                  else
                    viewService.ViewModel.DrawView(context, ViewPart.All);
                  context.EndTransform();
                  context.Canvas = mainCanvas;
                  scenePicture = recorder.EndRecording();
                }
              }
            }

            {
              double scale = ViewModel.Zoom.Scale;
              Vector2D origin = ViewModel.Origin;

              // Combines a translation by -startOrigin, a scale by scale/startScale and a
              // translation by the current origin, so zooming from 1 to 2 draws the picture at
              // twice its size.
              AffineTransform transform =
              AffineTransform.CreateTranslateTransform(-startOrigin) *
              AffineTransform.CreateScaleTransform(new Vector2D(scale / startScale, scale / startScale)) *
              AffineTransform.CreateTranslateTransform(origin);
              
              context.StartTransform(transform);
              mainCanvas.DrawPicture(scenePicture);
              context.EndTransform();
              if (inContentManipulation)
                viewService.ViewModel.DrawView(context, ViewPart.Adorners);
            }
          }
      }
    }

    private string GetSvgTransform()
    {
      if (viewService?.ViewModel != null)
      {
        double scale = viewService.ViewModel.Zoom.Scale;
        // CSS scale(s) translate(t) moves content by s·t, so the origin is divided by the scale
        // first: scale 2 with origin (100, 40) emits translate(50px, 20px), a shift of (100, 40).
        var origin = viewService.ViewModel.Origin / viewService.ViewModel.Zoom.Scale;
        return $"scale({BlazorDrawingContext.F(scale)}, {BlazorDrawingContext.F(scale)}) translate({BlazorDrawingContext.F(origin.X)}px, {BlazorDrawingContext.F(origin.Y)}px)";
      }
      return "";
    }

    private RenderFragment DrawAdorners()
    {
      // The renderer runs this fragment when it is added with AddContent; BlazorDrawingContext
      // writes the overlay as render-tree content inside the adorner SVG.
      return builder =>
          {

            if (viewService?.ViewModel != null)
            {
              BlazorDrawingContext context = new BlazorDrawingContext(builder);

              viewService?.ViewModel.DrawOverlay(context);
            }


          };
    }



    private int PageWidth
    {
      get
      {
        if (viewService?.ViewModel != null)
        {
          return (int)(viewService.ViewModel.GetRootElement() as Page).PageSize.X;
        }
        return 0;
      }
    }

    private int PageHeight
    {
      get
      {
        if (viewService?.ViewModel != null)
        {
          return (int)(viewService.ViewModel.GetRootElement() as Page).PageSize.Y;
        }
        return 0;
      }
    }

    private string DisplayGLView
    {
      get
      {
        // Exactly one of the GL view and the main canvas is visible; both stay in the DOM.
        if (SkiaMode == false)
          return "display : none";
        return "";
      }

    }

    private string DisplayCanvasView
    {
      get
      {
        if (SkiaMode == true)
          return "display : none";
        return "";
      }

    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      // Updating before the tree is built lets the SVG scene show current state when the main
      // layer is dirty.
      if (viewService?.ViewModel != null && mainInvalidate)
        viewService.Update();

      // Measures the time between renders, not paints; on the first render frameTime is still the
      // default value, so the interval is very large.
      DateTime currentTime = DateTime.Now;
      TimeSpan frameInterval = currentTime - frameTime;

      frameTime = currentTime;

      builder.AddMarkupContent(0, "\r\n\r\n\r\n");
      builder.OpenElement(1, "div");
      // touch-action and user-select are disabled so the browser does not pan or select text
      // during pointer drags.
      builder.AddAttribute(2, 
        "style", 
        "width: " + 
        Width.ToString() + 
        "px ; height: " + 
        Height.ToString() + 
        "px;  background-color: lightgray; position: fixed; top: 0px; left: 0px; user-select:none; -webkit-touch-callout: none; touch-action:none; ");
      builder.AddAttribute(3, "onpointerdown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.PointerEventArgs>(this, OnPointerDown));
      builder.AddAttribute(4, "onpointermove", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.PointerEventArgs>(this, OnPointerMove));
      builder.AddAttribute(5, "onpointerup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.PointerEventArgs>(this, OnPointerUp));
      builder.AddAttribute(6, "onwheel", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.WheelEventArgs>(this, OnWheel));
      builder.AddElementReferenceCapture(7, (value) => {
        rootElement = value;
      });
      builder.AddMarkupContent(8, "\r\n\r\n  ");
      builder.OpenElement(9, "canvas");
      builder.AddAttribute(10, "id", "mainCanvas");
      builder.AddAttribute(11, 
        "style", 
        $"width: {Width}px; height: {Height}px ; position: fixed; top: 0px; left: 0px; {DisplayCanvasView}");
      // The backing size is in device pixels while the style size is in CSS pixels.
      builder.AddAttribute(12, "height", (int)(Height * DevicePixelRatio));
      builder.AddAttribute(13, "width", (int)(Width * DevicePixelRatio));
      builder.AddElementReferenceCapture(14, (value) => {
        mainCanvas = value;
      });
      builder.CloseElement();
      builder.AddMarkupContent(15, "\r\n\r\n  ");
      builder.OpenComponent<SKGLView>(16);
      builder.AddAttribute(17, "OnPaintSurface", (System.Action<SkiaSharp.Views.Blazor.SKPaintGLSurfaceEventArgs>)(OnPaintSurfaceMain));
      builder.AddAttribute(18, "style", $"width: {Width}px; height: {Height}px ; position: fixed; top: 0px; left: 0px; {DisplayGLView}");
      // Without pixel-scaling compensation the GL surface is in device pixels, which is why
      // OnPaintSurfaceMain scales by the ratio.
      builder.AddAttribute(19, "IgnorePixelScaling", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
      builder.AddAttribute(20, "EnableRenderLoop", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
      builder.AddComponentReferenceCapture(21, (value) => {
        skiaMainCanvas = (SKGLView)value;
      });
      builder.CloseComponent();
      builder.AddMarkupContent(22, "\r\n\r\n\r\n");
      // Matches MainPaint, which leaves the content to this layer in SVG mode without Skia.
      if (SvgMode && !SkiaMode && ViewModel != null)
      {
        builder.AddContent(23, "    ");
        builder.OpenElement(24, "div");
        // Pan and zoom reach the SVG scene as a CSS transform anchored at the top-left corner.
        builder.AddAttribute(25, "style", $"width: {Width}px; height: {Height}px ; position: fixed; top: 0px; left: 0px; transform-origin: top left; transform : {GetSvgTransform()}; ");
        builder.AddMarkupContent(26, "\r\n      ");
        builder.OpenElement(27, "svg");
        builder.AddAttribute(28, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(29, "height", Height);
        builder.AddAttribute(30, "width", Width);
        // overflow: visible keeps content outside the svg box visible after scaling.
        builder.AddAttribute(31, "style", $"width: {Width}px; height: {Height}px; position: absolute; top: 0px; left: 0px; overflow: visible; clip : auto; ");
        builder.AddMarkupContent(32, "\r\n        ");
        builder.OpenComponent<SvgScene>(33);
        builder.AddAttribute(34, "ViewModel", ViewModel);
        builder.AddAttribute(35, "OnRender", (System.Action)SvgSceneRender);
        builder.CloseComponent();
        builder.AddMarkupContent(36, "\r\n      ");
        builder.CloseElement();
        builder.AddMarkupContent(37, "\r\n    ");
        builder.CloseElement();
        builder.AddMarkupContent(38, "\r\n");
      }
      builder.AddMarkupContent(39, "\r\n");
      // This adorner layer gets no CSS transform, unlike the scene layer.
      if (SvgAdorners && ViewModel != null)
      {
        builder.AddContent(40, "    ");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "style", $"width: {Width}px; height: {Height}px ; position: fixed; top: 0px; left: 0px;");
        builder.AddMarkupContent(43, "\r\n      ");
        builder.OpenElement(44, "svg");
        builder.AddAttribute(45, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(46, "height", Height);
        builder.AddAttribute(47, "width", Width);
        builder.AddMarkupContent(48, "\r\n        ");
        builder.AddContent(49, DrawAdorners());
        builder.AddMarkupContent(50, "\r\n      ");
        builder.CloseElement();
        builder.AddMarkupContent(51, "\r\n    ");
        builder.CloseElement();
        builder.AddMarkupContent(52, "\r\n");
      }
      builder.AddMarkupContent(53, "\r\n");
      // Being a later fixed sibling, the adorner canvas stacks above the main canvas, the GL view
      // and the SVG scene.
      if (!SvgAdorners)
      {
        builder.AddContent(54, "    ");
        builder.OpenElement(55, "canvas");
        builder.AddAttribute(56, "id", "adornerCanvas");
        builder.AddAttribute(57, "style", $"width: {Width}px; height: {Height}px ; position: fixed; top: 0px; left: 0px;");
        builder.AddAttribute(58, "height", (int)(Height * DevicePixelRatio));
        builder.AddAttribute(59, "width", (int)(Width * DevicePixelRatio));
        builder.AddElementReferenceCapture(60, (value) => {
          adornerCanvas = value;
        });
        builder.CloseElement();
        builder.AddMarkupContent(61, "\r\n");
      }
      builder.AddMarkupContent(62, "    \r\n");
      builder.CloseElement();
      builder.AddMarkupContent(63, "\r\n\r\n");
      builder.OpenElement(64, "div");
      // Frame counter: an interval of 20 ms shows "20ms=50fps".
      builder.AddAttribute(65, "style", "position: fixed; top: 20px; right: 20px; background-color: olivedrab");
      builder.AddMarkupContent(66, "\r\n  ");
      builder.OpenElement(67, "span");
      builder.AddContent(68, frameInterval.TotalMilliseconds);
      builder.AddContent(69, "ms=");
      builder.AddContent(70, (int)(1000 / frameInterval.TotalMilliseconds));
      builder.AddContent(71, "fps");
      builder.CloseElement();
      builder.AddMarkupContent(72, "\r\n");
      builder.CloseElement();

    }
  }



}
