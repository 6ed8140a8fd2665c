using System;
using Avalonia.Controls;
using Belrelio.Drawing.Skia;
using SkiaSharp;

namespace Belrelio.Drawing.Xaml
{
    /// <summary>
    /// Keeps an Avalonia canvas showing an element tree: RootCanvas holds a SkiaCanvas placed over
    /// the element's bounds, on which the element is drawn; invalidations of the element redraw it.
    /// </summary>
    public class XamlSceneBuilder
    {
        private readonly SkiaCanvas skiaCanvas;
        private readonly SkiaDrawingContext context = new SkiaDrawingContext ();
        private readonly bool asyncUpdate;
        private bool isInvalidationEnabled;
        private bool autoUpdate;
        // Starts set, so the first Update draws the whole scene.
        private bool isDirty = true;
        private Rectangle2D bounds;
        private const double strokeMargin = 10;

        /// <summary>
        /// With asyncUpdate the redraw is posted to the UI thread's dispatcher; otherwise Update
        /// invalidates the canvas at once and must run on the UI thread.
        /// </summary>
        public XamlSceneBuilder (IDrawingElement rootElement,bool asyncUpdate = false)
        {
            RootElement = rootElement;
            this.asyncUpdate = asyncUpdate;
            skiaCanvas = new SkiaCanvas ();
            skiaCanvas.RenderSkia += Draw;
            RootCanvas = new Canvas { Tag = rootElement };
            RootCanvas.Children.Add (skiaCanvas);
        }

        public Canvas RootCanvas { get; }

        public IDrawingElement RootElement { get; }

        public bool IsInvalidationEnabled
        {
            get => isInvalidationEnabled;
            set
            {
                if (isInvalidationEnabled != value)
                {
                    isInvalidationEnabled = value;
                    if (isInvalidationEnabled)
                    {
                        RootElement.Invalidated += RootElement_Invalidated;
                    }
                    else
                    {
                        RootElement.Invalidated -= RootElement_Invalidated;
                    }
                }
            }
        }

        public bool AutoUpdate
        {
            get => autoUpdate;
            set
            {
                if (autoUpdate != value)
                {
                    autoUpdate = value;
                    // Turning AutoUpdate on flushes pending changes at once.
                    if (autoUpdate)
                    {
                        Update ();
                    }
                }
            }
        }

        private void RootElement_Invalidated (object sender,InvalidateNotification e)
        {
            if (e.VisualsInvalidated)
            {
                isDirty = true;
            }
            if (autoUpdate)
            {
                Update ();
            }
        }

        /// <summary>
        /// Places the Skia canvas over the element's bounds (all sheets for a page) and redraws it
        /// when something changed since the last update. An element's bounds are widened by
        /// strokeMargin, as the geometric box leaves out strokes and caps (a horizontal line's box
        /// has no height).
        /// </summary>
        public void Update ()
        {
            if (!isDirty)
            {
                return;
            }
            isDirty = false;

            bounds = RootElement is IPage page
                         ? PageUtilities.GetPageMetrics (page,context).AllSheetsBounds
                         : RootElement.GetBoundingBox ().Inflate (strokeMargin);

            Canvas.SetLeft (skiaCanvas,bounds.Left);
            Canvas.SetTop (skiaCanvas,bounds.Top);
            skiaCanvas.Width = Math.Max (0,bounds.Size.X);
            skiaCanvas.Height = Math.Max (0,bounds.Size.Y);

            if (asyncUpdate)
            {
                skiaCanvas.InvalidateCanvas ();
            }
            else
            {
                skiaCanvas.InvalidateVisual ();
            }
        }

        private void Draw (SKCanvas canvas)
        {
            context.StartDraw (canvas);
            context.StartTransform (AffineTransform.CreateTranslateTransform (-bounds.TopLeft));

            if (RootElement is IPage page && !page.BackgroundColor.IsTransparent)
            {
                context.DrawRectangle (bounds.TopLeft,bounds.Size,0,new SolidFill (page.BackgroundColor),null);
            }
            DrawElement (RootElement);

            context.EndTransform ();
            context.EndDraw ();
        }

        /// <summary>
        /// A composite element is not drawn itself; only its visible children are.
        /// </summary>
        private void DrawElement (IDrawingElement element)
        {
            if (!element.IsVisible)
            {
                return;
            }
            if (element is ICompositeDrawingElement composite)
            {
                foreach (var child in composite.Elements)
                {
                    DrawElement (child);
                }
            }
            else
            {
                element.GetVisual (context).Draw (context);
            }
        }
    }
}
