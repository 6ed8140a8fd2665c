/*
 * Shows a drawing page inside a Silverlight ContentPresenter and keeps the page position (Origin)
 * and Zoom consistent with the page and client sizes. A change to zoom, page Size or control size
 * coerces zoom first and origin second, because the origin limits depend on the zoomed page size.
 * Each origin coercion raises property change and scroll bar updates. Points map between model and
 * view as view = Origin + Scale × model. Hit tests convert view points to host coordinates and
 * return unlocked drawing elements tagged on the visuals found. ScrollFit steps the scroll bar
 * models until a rectangle's edges are in view.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Collections;
using Belrelio.Dispatch;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Представление страницы чертежа
    /// </summary>
    public class ElementView : View
    {
        #region Fields

        private IViewSettings settings;

        /// <summary>
        /// Starts at scale 1 until coercion fits it to the current client size.
        /// </summary>
        private Zoom zoom = new Zoom(1);

        private SilverlightSceneBuilder scene;

        /// <summary>
        /// Gap in view units kept at the page edges when the page is larger than the client area.
        /// </summary>
        public const double Margin = 5;

        /// <summary>
        /// Every coerced scale is clamped to the range 0.1–10.
        /// </summary>
        public const double MaxZoom = 10;
        public const double MinZoom = 0.1;

        #endregion

        #region Methods

        /// <summary>
        /// Создает и инициализирует новый экземпляр класса <see cref="ElementView"/>
        /// </summary>
        /// <param name="element">База данных чертежа</param>
        public ElementView(IRootDrawingElement element, IViewSettings settings)
        {
            // The element must also implement INotifyPropertyChanged, or the cast below throws.
            Element = element;
            ((INotifyPropertyChanged)element).PropertyChanged +=
                ElementView_PropertyChanged;
            horizontalScrollBar = new ElementViewScrollBarModel(this,
                Direction.Horizontal);
            verticalScrollBar = new ElementViewScrollBarModel(this,
                Direction.Vertical);
            this.settings = settings;
        }

        /// <summary>
        /// Обновляет содержимое вида
        /// </summary>
        public void Update()
        {
            // Until PageCanvas is first read there is no scene, and Update does nothing.
            if (scene != null)
            {
                scene.Update();
            }
        }

        #region Private Methods

        // Обработчик событий изменения свойств базы данных чертежа

        void ElementView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the page Size triggers coercion; other properties are ignored.
            if (e.PropertyName == "Size")
            {
                CoerceZoom();
                CoerceOrigin();
            }
        }

        #endregion

        #endregion

        private Belrelio.Vector2D origin;

        private Canvas pageCanvas;

        private ContentPresenter uiElement;

        private ElementViewScrollBarModel horizontalScrollBar;
        private ElementViewScrollBarModel verticalScrollBar;

        public Canvas PageCanvas
        {
            get
            {
                // The first read builds the scene for Element with invalidation on and hands out
                // its root canvas. Later reads reuse that canvas.
                if (pageCanvas == null)
                {
                    scene = new SilverlightSceneBuilder(Element)
                                {
                                    IsInvalidationEnabled = true
                                };
                    pageCanvas = scene.RootCanvas;
                }

                return pageCanvas;
            }
        }

        public IRootDrawingElement Element { get; private set; }

        /// <summary>
        /// Элемент управления, соответствующий представлению
        /// </summary>
        public override FrameworkElement UIElement
        {
            get
            {
                if (uiElement == null)
                {
                    // The content is the view itself, so settings.ViewTemplate binds against it.
                    // Each resize of the control coerces zoom and then origin.
                    uiElement = new ContentPresenter();
                    uiElement.Content = this;
                    uiElement.ContentTemplate = settings.ViewTemplate;
                    uiElement.SizeChanged +=
                        (a, b) =>
                        {
                            CoerceZoom();
                            CoerceOrigin();
                        };
                }

                return uiElement;
            }
        }

        public Vector2D Origin
        {
            get { return origin; }
            internal set
            {
                // Equal values are skipped. Any other value is stored and then coerced, so the
                // value read back may differ from the one set.
                if (origin == value) return;
                origin = value;
                CoerceOrigin();
            }
        }

        public override Zoom Zoom
        {
            get { return zoom; }
            set
            {
                // Stored first, because CoerceZoom reads mode and scale from this field and
                // replaces it with a clamped copy.
                zoom = value;
                CoerceZoom();
                CoerceOrigin();
            }
        }

        /// <summary>
        /// Page size in view units at the current scale.
        /// </summary>
        internal Vector2D ZoomedPageSize
        {
            get { return Element.Bounds.Size * Zoom.Scale; }
        }

        /// <summary>
        /// Reading this creates UIElement if needed. Before layout, both sizes are 0.
        /// </summary>
        internal Vector2D ClientSize
        {
            get
            {
                return new Vector2D(UIElement.ActualWidth,
                    UIElement.ActualHeight);
            }
        }

        public void CoerceOrigin()
        {
            var pageSize = ZoomedPageSize;
            Vector2D clientSize;
            clientSize = ClientSize;

            CoerceOrigin(pageSize, clientSize, Direction.Horizontal);
            CoerceOrigin(pageSize, clientSize, Direction.Vertical);

            // Raised even when coercion left the origin unchanged.
            RaisePropertyChanged("Origin");

            RaiseUpdateScrollBars();
        }

        private void CoerceOrigin(Vector2D pageSize, Vector2D clientSize,
            Direction d)
        {
            // Example with a client size of 400. A page of 300 fits (310 ≤ 400) and is centred at
            // (400−300)/2 = 50. A page of 1000 doesn't fit, so the origin is clamped to the range
            // −605 to 5, and at most Margin of empty space shows past either page edge.
            if (pageSize[d] + Margin*2 <= clientSize[d])
            {
                origin[d] = (clientSize[d] - pageSize[d])/2;
            }
            else
            {
                if (origin[d] > Margin)
                {
                    origin[d] = Margin;
                }

                if (origin[d] < -Margin - pageSize[d] + clientSize[d])
                {
                    origin[d] = -Margin - pageSize[d] + clientSize[d];
                }
            }
        }

        private void CoerceZoom()
        {
            var pageSize = Element.Bounds.Size;
            var clientSize = ClientSize;

            // In Scale mode the current scale is kept and only clamped.
            var scale = Zoom.Scale;

            switch (Zoom.Mode)
            {
                case ZoomMode.WholePage:
                    {
                        // Width and height are each fitted inside the margins, and the smaller
                        // scale wins. Example: client 810×610 and page 400×200 give 2 and 3, so
                        // the scale is 2.
                        var scaleX = (clientSize.X - Margin*2)/pageSize.X;
                        var scaleY = (clientSize.Y - Margin*2)/pageSize.Y;
                        scale = Math.Min(scaleX, scaleY);
                    }
                    break;

                case ZoomMode.PageWidth:
                    scale = (clientSize.X - Margin*2)/pageSize.X;
                    break;

                case ZoomMode.Scale:
                    break;
            }

            // A client narrower than both margins gives a negative scale, which ends at MinZoom.
            if (scale > MaxZoom)
            {
                scale = MaxZoom;
            }

            if (scale < MinZoom)
            {
                scale = MinZoom;
            }

            // Written to the field, not the Zoom property, so the setter's coercion isn't entered
            // again.
            zoom = new Zoom(Zoom.Mode, scale);
            RaisePropertyChanged("Zoom");
        }

        public override void PanView(Vector2D pan)
        {
            Origin += pan;
        }

        public override void ChangeZoom(Vector2D center, double scale)
        {
            // Keeps the same model point under center. Example: origin (0,0), scale going from 1
            // to 2, center (100,100). The offset becomes (200,200) and the origin (−100,−100), so
            // model (100,100) still maps to 100. The new scale is read back after clamping, and
            // the Origin setter may still shift the result.
            var oldOrigin = Origin;
            var oldScale = Zoom.Scale;
            Zoom = new Zoom(scale);
            var offset = (center - oldOrigin)*(Zoom.Scale/oldScale);
            Origin = center - offset;
        }

        public override object HitTest(Vector2D point)
        {
            try
            {
                // FindElementsInHostCoordinates takes root-visual coordinates, so the view point
                // is converted first.
                Vector2D vector2D =
                    (Vector2D)
                        UIElement.TransformToVisual(Application.Current.RootVisual)
                                .Transform(point);

                foreach (var element in
                    VisualTreeHelper.FindElementsInHostCoordinates(vector2D, UIElement))
                {
                    // Visuals carry their drawing element in Tag. The first unlocked element found
                    // is returned, and any exception gives null.
                    var d = (element as FrameworkElement).Tag as IDrawingElement;
                    if (d != null && !DrawingTreeHelper.IsActualLocked(d))
                    {
                        return d;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public override object HitTest(Rectangle2D rectangle)
        {
            try
            {
                var transform = UIElement.TransformToVisual(Application.Current.RootVisual);

                Vector2D topLeft = (Vector2D) transform.Transform(rectangle.TopLeft);
                Vector2D bottomRight = (Vector2D) transform.Transform(rectangle.BottomRight);
                // Both corners are converted, and the rectangle is rebuilt from them in host
                // coordinates.
                Rectangle2D rect = new Rectangle2D(topLeft, bottomRight-topLeft);
                foreach (var element in
                    VisualTreeHelper.FindElementsInHostCoordinates(rect, UIElement))
                {
                    var d = (element as FrameworkElement).Tag as IDrawingElement;
                    if (d != null && !DrawingTreeHelper.IsActualLocked(d))
                    {
                        return d;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public override IEnumerable<object> HitTestAll(Rectangle2D rectangle)
        {
            var result = new List<object>();
            GeneralTransform transform;
            // yield can't appear in a try block that has a catch, so the transform is fetched
            // before anything is yielded. A failure yields nothing.
            try
            {
                transform = UIElement.TransformToVisual(Application.Current.RootVisual);
            }
            catch
            {
                transform = null;
            }

            if (transform == null)
            {
                yield break;
            }

            Vector2D topLeft = (Vector2D)transform.Transform(rectangle.TopLeft);
            Vector2D bottomRight = (Vector2D)transform.Transform(rectangle.BottomRight);
            Rectangle2D rect = new Rectangle2D(topLeft, bottomRight - topLeft);
            foreach (var element in
                VisualTreeHelper.FindElementsInHostCoordinates(rect, UIElement))
            {
                var d = (element as FrameworkElement).Tag as IDrawingElement;
                // The query runs lazily as the caller enumerates. result only keeps an element
                // that is shared by several visuals from being returned twice.
                if (d != null && !DrawingTreeHelper.IsActualLocked(d) && !result.Contains(d))
                {
                    result.Add(d);
                    yield return d;
                }
            }
        }

        public override Vector2D ToModel(Vector2D point)
        {
            // The inverse of ToView. With origin (10,20) and scale 2, view (30,60) gives model
            // (10,20).
            return (point - Origin)/Zoom.Scale;
        }

        public override Vector2D ToView(Vector2D point)
        {
            return Origin + Zoom.Scale*point;
        }

        /// <summary>
        /// Sizes are scaled without the origin offset.
        /// </summary>
        public override Vector2D SizeToModel(Vector2D size)
        {
            return size/Zoom.Scale;
        }

        public override Vector2D SizeToView(Vector2D size)
        {
            return size*Zoom.Scale;
        }

        public override double SizeToModel(double size)
        {
            return size/Zoom.Scale;
        }

        public override double SizeToView(double size)
        {
            return size*Zoom.Scale;
        }

        public override Rectangle2D ToModel(Rectangle2D rect)
        {
            return new Rectangle2D((rect.Location - Origin)/Zoom.Scale,
                rect.Size/Zoom.Scale);
        }

        public override Rectangle2D ToView(Rectangle2D rect)
        {
            return new Rectangle2D(Origin + rect.Location*Zoom.Scale,
                rect.Size*Zoom.Scale);
        }

        public override ICompositeDrawingElement GetRootElement()
        {
            return Element;
        }

        #region Scrollbar methods
        bool IsValidStep(IScrollBarModel model, int sign)
        {
            // A step is valid only if all three hold: clamping to 0…Maximum still changes Value by
            // more than 1e-9, SmallChange is below Maximum, and the bar is enabled. At either end
            // of the range no step is taken.
            var result = MathUtilities.Clamp(model.Value + sign*model.SmallChange, 0.0, model.Maximum);
            return Math.Abs(model.Value - result) > 1e-9 && 
                model.SmallChange < model.Maximum && model.IsEnabled;
        }

        void DoStep(IScrollBarModel model, int sign)
        {
            model.Value = MathUtilities.Clamp(model.Value + sign * model.SmallChange, 0.0, model.Maximum);
        }

        public override void ScrollFit(Rectangle2D rect)
        {
            // Each side is fitted only when the rectangle is smaller than the client area on that
            // axis.
            var viewSize = SizeToView(rect.Size);

            Vector2D bottom;
            // The vertical bar is stepped down one SmallChange at a time, and the bottom edge is
            // checked again after each step. It stops when the edge is in view or no valid step
            // remains; the other three sides work the same way.
            if((bottom = ToView(rect.BottomCenter)).Y > ClientSize.Y && viewSize.Y < ClientSize.Y)
                for(;IsValidStep(VerticalScrollBar, 1); DoStep(verticalScrollBar, 1))
                    if (ToView(rect.BottomCenter).Y <= ClientSize.Y)
                        break;

            Vector2D top;
            if ((top = ToView(rect.TopCenter)).Y < 0 && viewSize.Y < ClientSize.Y)
                for (; IsValidStep(VerticalScrollBar, -1); DoStep(verticalScrollBar, -1))
                    if (ToView(rect.TopCenter).Y >= 0)
                        break;

            Vector2D right;
            if ((right = ToView(rect.RightCenter)).X > ClientSize.X && viewSize.X < ClientSize.X)
                for (; IsValidStep(HorizontalScrollBar, 1); DoStep(HorizontalScrollBar, 1))
                    if (ToView(rect.RightCenter).X <= ClientSize.X)
                        break;

            Vector2D left;
            if ((left = ToView(rect.LeftCenter)).X < 0 && viewSize.X < ClientSize.X)
                for (; IsValidStep(HorizontalScrollBar, -1); DoStep(HorizontalScrollBar, -1))
                    if (ToView(rect.LeftCenter).X >= 0)
                        break;
        }

        public override IScrollBarModel HorizontalScrollBar
        {
            get { return horizontalScrollBar; }
        }

        public override IScrollBarModel VerticalScrollBar
        {
            get { return verticalScrollBar; }
        }
        #endregion

    }
}
