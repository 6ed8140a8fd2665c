/*
 * Abstract view model for a drawing surface. Subclasses supply zoom, origin, scrolling, view/model
 * coordinate conversion, hit testing and drawing, while the base adds zoom steps, DPI-relative
 * display zoom values and counting of nested manipulations. Content manipulations are bracketed so
 * that only the outermost Start/End pair reaches the attached DrawingView, which requires every
 * StartContentManipulation to be matched by exactly one EndContentManipulation. When the outermost
 * one ends, the manipulated set is emptied and UpdateScrollBars subscribers are told to refresh.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
    public abstract class DrawingViewModel : Observable
    {
        public DrawingViewModel(IContainer container)
        {
            Container = container;
        }

        public IContainer Container { get; private set; }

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

        public IDrawingView DrawingView { get; set; }

        protected void RaiseUpdateScrollBars()
        {
            if (UpdateScrollBars != null)
            {
                UpdateScrollBars(this, EventArgs.Empty);
            }
        }

        public event EventHandler UpdateScrollBars;

        /// <summary>
        /// Converts an internal zoom scale into the value shown to the user, relative to 96 DPI: at
        /// 144 DPI an internal 1.5 displays as 1.0. With no DrawingView attached the result is 0.
        /// </summary>
        public double ToDisplayZoomScale(double internalZoomScale)
        {
            if (DrawingView != null)
            {
                return internalZoomScale * 96 / DrawingView.Dpi;
            }
            return 0;
        }

        /// <summary>
        /// Inverse of ToDisplayZoomScale: a displayed 1.0 at 144 DPI becomes 1.5 internally. A
        /// DrawingView must be attached, because its Dpi is read directly.
        /// </summary>
        public double FromDisplayZoomScale(double displayZoomScale)
        {
            return displayZoomScale / 96.0 * DrawingView.Dpi;
        }

        public IDrawingElement HitTest(Vector2D point)
        {
            // The 6-unit pick tolerance is passed through SizeToModel before the model-space hit
            // test, so it is expressed in view units.
            double tolerance = SizeToModel(6.0);
            return HitTest(point, tolerance);
        }

        public abstract IDrawingElement HitTest(Vector2D point, double tolerance);

        public abstract IEnumerable<IDrawingElement> GetElementsOnSurface(bool internalObjects);

        public abstract IEnumerable<IDrawingElement> HitTestAll(Vector2D point, double tolerance = 6);

        public abstract Rectangle2D ToModel(Rectangle2D point);

        public abstract Vector2D ToView(Vector2D point);

        public abstract Rectangle2D ToView(Rectangle2D rect);

        public abstract Vector2D ToModel(Vector2D point);

        public abstract Vector2D SizeToModel(Vector2D size);

        public abstract Vector2D SizeToView(Vector2D size);

        public abstract double SizeToModel(double size);

        public abstract double SizeToView(double size);

        public abstract IRootDrawingElement GetRootElement();

        public void ZoomIn(Vector2D center)
        {
            // Each step multiplies the scale by 1.1 around center, and ZoomOut uses 0.9. A zoom in
            // followed by a zoom out therefore leaves 0.99 of the starting scale.
            ChangeZoom(center, Zoom.Scale * 1.1);
        }

        public void ZoomOut(Vector2D center)
        {
            ChangeZoom(center, Zoom.Scale * 0.9);
        }

        public void ZoomIn()
        {
            ZoomIn(ClientSize / 2);
        }

        public void ZoomOut()
        {
            ZoomOut(ClientSize / 2);
        }

        public abstract void EnsureVisible(Rectangle2D rect);

        public abstract void ZoomToRegion(Rectangle2D region);

        public abstract void PageDown();

        public abstract void PageUp();

        public abstract void PageHome();

        public abstract void PageEnd();

        public abstract void DrawBackground(IDrawingContext context);

        public abstract void DrawView(IDrawingContext context, ViewPart part);

        public abstract void DrawOverlay(IDrawingContext context);

        #region Manipulation Implementation

        /// <summary>
        /// Elements taking part in the current content manipulation. They accumulate across nested
        /// starts, are emptied only when the outermost one ends, and are exposed to subclasses
        /// through IsManipulated.
        /// </summary>
        private HashSet<object> manipulationSet = new HashSet<object>();

        protected bool IsManipulated(object element)
        {
            return manipulationSet.Contains(element);
        }

        private int contentManipulation;

        /// <summary>
        /// Counts view manipulations; unlike content manipulation, every Start/End call is
        /// forwarded to the DrawingView.
        /// </summary>
        private int viewManipulation;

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

        public void StartContentManipulation(IEnumerable<object> elements = null)
        {
            contentManipulation++;
            if (elements == null)
            {
                // With no explicit elements, the current selection from the container's
                // SelectionService is what gets manipulated.
                elements = Container.Resolve<SelectionService>().Selection;
            }
            foreach (var item in elements)
            {
                manipulationSet.Add(item);
            }
            if (contentManipulation == 1)
            {
                DrawingView.StartContentManipulation();
            }
        }

        public void EndContentManipulation()
        {
            contentManipulation--;
            if (contentManipulation == 0)
            {
                DrawingView.EndContentManipulation();
                manipulationSet.Clear();
                RaiseUpdateScrollBars();
            }
        }

        #endregion Manipulation Implementation
    }
}
