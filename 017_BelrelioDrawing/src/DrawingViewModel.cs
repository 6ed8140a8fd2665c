/*
 * Maps between a drawing's model coordinates and view pixels, leaving zoom, origin, hit testing,
 * paging and drawing to subclasses while supplying shared helpers built on those abstract members.
 * Zoom steps of 10% and a default hit tolerance are expressed through the abstract ChangeZoom and
 * SizeToModel. It also tracks nested view and content manipulations and forwards their start and
 * end to the attached IDrawingView. Content manipulation collects the affected elements in a set
 * that subclasses query through IsManipulated. DrawingView must be assigned before the zoom-scale
 * conversions or the manipulation methods run, because they dereference it without a check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public abstract class DrawingViewModel : Observable
    {
        public DrawingViewModel(IContainer container)
        {
            Container = container;
        }
        public IContainer Container { get; private set; }
        public IDrawingView DrawingView { get; set; }
        protected void RaiseUpdateScrollBars()
        {
            if (UpdateScrollBars != null)
                UpdateScrollBars(this, EventArgs.Empty);
        }

        public event EventHandler UpdateScrollBars;

        /// <summary>
        /// Expresses an internal scale relative to 96 DPI: at 144 DPI an internal 1.5 is shown as
        /// 1.0.
        /// </summary>
        public double ToDisplayZoomScale(double internalZoomScale)
        {
            return internalZoomScale * 96.0 / DrawingView.Dpi;
        }

        /// <summary>
        /// Inverse of ToDisplayZoomScale: a display scale of 1.0 at 144 DPI gives an internal 1.5.
        /// </summary>
        public double FromDisplayZoomScale(double displayZoomScale)
        {
            return displayZoomScale / 96.0 * DrawingView.Dpi;
        }

        public IDrawingElement HitTest(Vector2D point)
        {
            // A 6-pixel pick radius converted to model units, so it stays the same size on screen;
            // at scale 2 it is 3 model units.
            double tolerance = SizeToModel(6);
            return HitTest(point, tolerance);
        }

        public void ZoomIn(Vector2D center)
        {
            // ZoomIn multiplies the scale by 1.1 and ZoomOut by 0.9, so zooming in and then out
            // leaves 0.99 of the starting scale, not the original.
            ChangeZoom(center, Zoom.Scale * 1.1);
        }

        public void ZoomOut(Vector2D center)
        {
            ChangeZoom(center, Zoom.Scale * 0.9);
        }

        public void ZoomIn()
        {
            // Zooms about the middle of the client area.
            ZoomIn(ClientSize / 2);
        }

        public void ZoomOut()
        {
            ZoomOut(ClientSize / 2);
        }

        /// <summary>
        /// Nesting depth of StartContentManipulation calls; the view is notified only on the
        /// outermost start and end.
        /// </summary>
        int contentManipulation;
        int viewManipulation;
        public abstract Zoom Zoom { get; set; }
        public abstract Vector2D Origin { get; set; }
        public abstract Vector2D ClientSize { get; set; }
        public abstract double MaxZoom { get; }
        public abstract double MinZoom { get; }
        public abstract Zoom GetEffectiveZoom(Zoom newZoom);
        public abstract IScrollBarModel VerticalScrollBar { get; }
        public abstract IScrollBarModel HorizontalScrollBar { get; }
        public abstract void PanView(Vector2D pan);
        public abstract void ChangeZoom(Vector2D center, double scale);
        public abstract void ChangeZoomAndPan(Vector2D center, double scale, Vector2D pan);
        public abstract IDrawingElement HitTest(Vector2D point, double tolerance);
        public abstract System.Collections.Generic.IEnumerable<IDrawingElement> GetElementsOnSurface(bool internalObjects);
        public abstract System.Collections.Generic.IEnumerable<IDrawingElement> HitTestAll(Vector2D point, double tolerance = 6);
        public abstract Rectangle2D ToModel(Rectangle2D point);
        public abstract Vector2D ToView(Vector2D point);
        public abstract Rectangle2D ToView(Rectangle2D rect);
        public abstract Vector2D ToModel(Vector2D point);
        public abstract Vector2D SizeToModel(Vector2D size);
        public abstract Vector2D SizeToView(Vector2D size);
        public abstract double SizeToModel(double size);
        public abstract double SizeToView(double size);
        /// <summary>
        /// Elements taking part in the current content manipulation. Nested starts add to the set,
        /// and it is emptied only when the depth returns to zero.
        /// </summary>
        private HashSet<object> manipulationSet = new HashSet<object>();
        public abstract IRootDrawingElement GetRootElement();
        public abstract void EnsureVisible(Rectangle2D rect);
        public abstract void ZoomToRegion(Rectangle2D region);
        public abstract void PageDown();
        public abstract void PageUp();
        public abstract void PageHome();
        public abstract void PageEnd();
        protected bool IsManipulated(object element)
        {
            return manipulationSet.Contains(element);
        }

        /// <summary>
        /// Unlike content manipulation, every call is forwarded to the view, so each start needs a
        /// matching EndViewManipulation.
        /// </summary>
        public void StartViewManipulation(bool useAnimation)
        {
            viewManipulation++;
            DrawingView.StartViewManipulation(useAnimation);
        }

        public void EndViewManipulation()
        {
            viewManipulation--;
            DrawingView.EndViewManipulation();
        }

        /// <summary>
        /// With no elements given, the current selection of the SelectionService resolved from
        /// Container is used.
        /// </summary>
        public void StartContentManipulation(IEnumerable<object> elements = null)
        {
            contentManipulation++;
            if (elements == null)
                elements = Container.Resolve<SelectionService>().Selection;
            foreach (var element in elements)
                manipulationSet.Add(element);
            // Only the outermost start switches the view into content manipulation; nested starts
            // only add elements.
            if (contentManipulation == 1)
                DrawingView.StartContentManipulation();
        }

        public void EndContentManipulation()
        {
            contentManipulation--;
            // Only when the last nested manipulation ends is the view told, the set cleared and
            // the scroll bars refreshed, since content may have moved.
            if (contentManipulation == 0)
            {
                DrawingView.EndContentManipulation();
                manipulationSet.Clear();
                RaiseUpdateScrollBars();
            }
        }

        public abstract void DrawBackground(IDrawingContext context);
        public abstract void DrawView(IDrawingContext context, ViewPart part);
        public abstract void DrawOverlay(IDrawingContext context);
    }
}
