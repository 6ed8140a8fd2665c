/*
 * Turns a recognized hand-drawn figure into a drawing element inside one change-tracker
 * transaction. Insert converts the figure's bounds from view to model coordinates and snaps them.
 * It stores those bounds and the ink in fields, then calls figure.Process(this), which dispatches
 * to the Process overload for the figure's type. Each implemented overload builds an element from
 * the stored fields or the figure's own points, applies defaults and inserts it under the view's
 * root element. Because the fields are set in Insert, the overloads depend on being reached
 * through it.
 */
using System.Collections.Generic;
using System.Text;
using Belrelio.Drawing.HandDraw;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Animations.UI
{
    public class RecognizerFigureBuilder:IHandDrawFigureProcessor
    {
        /// <summary>
        /// When not null, each ink stroke becomes its own path figure for unrecognized shapes.
        /// </summary>
        IEnumerable<InkData> ink;
        bool disableRecognition;
        /// <summary>
        /// Snapped bounds in model coordinates, used by the ellipse and rectangle overloads.
        /// </summary>
        Rectangle2D bounds;

        public RecognizerFigureBuilder(IContainer container)
        {
            Container = container;
            ChangeTracker = container.Resolve<ChangeTracker>();
            ViewService = container.Resolve<IViewService>();
            SnapService = container.Resolve<ISnapService>();
        }

        public IContainer Container { get; private set; }
        public ChangeTracker ChangeTracker { get; private set; }
        public IViewService ViewService { get; private set; }
        public ISnapService SnapService { get; private set; }

        public void Insert(HandDrawFigure figure, IEnumerable<InkData> ink, bool disableRecognition)
        {
            // Opened before anything is inserted, so every element a figure produces is committed
            // together.
            ChangeTracker.BeginTransaction();
            // The figure reports its bounds in view coordinates; they are converted to model space
            // before snapping.
            bounds = ViewService.ViewModel.ToModel(figure.Bounds);
            var location=SnapService.SnapPoint(bounds.Location);
            var size = SnapService.SnapSize(bounds.Size);
            // Location and size are snapped separately, so the far corner is the snapped location
            // plus the snapped size.
            bounds = new Rectangle2D(location, size);

            this.ink = ink;
            this.disableRecognition = disableRecognition;
            // The figure calls back the overload matching its own type, which reads the bounds and
            // ink stored above.
            figure.Process(this);

            ChangeTracker.CommitTransaction();

        }

        void ApplyDefaultsAndInsert(Element element)
        {
            // Defaults are optional; without the service, the element keeps the values it was
            // constructed with.
            var defaults = Container.ResolveOptional<IDefaultValuesService>();
            if(defaults!=null)
                defaults.SetDefaultValuesTo(element);
            // Every element built here is inserted under the root element of the current view
            // model.
            DrawingTreeUtilities.InsertElement(ViewService.ViewModel.GetRootElement(), element);
        }

        void IHandDrawFigureProcessor.Process(HandDrawEllipse ellipse)
        {
            var e = new Ellipse();
            e.Location = bounds.Location;
            e.Size = bounds.Size;
            e.Name = LocalizationService.Current.GetString("Design", "Ellipse", "Ellipse");
            ApplyDefaultsAndInsert(e);
        }

        void IHandDrawFigureProcessor.Process(HandDrawRectangle rectangle)
        {
            var r = new Rectangle();
            r.Location = bounds.Location;
            r.Size = bounds.Size;
            r.Name = LocalizationService.Current.GetString("Design", "Rectangle", "Rectangle");
            ApplyDefaultsAndInsert(r);
        }

        void IHandDrawFigureProcessor.Process(HandDrawDiamond diamond)
        {
        }

        void IHandDrawFigureProcessor.Process(HandDrawParallelogram parallelogram)
        {
        }

        void IHandDrawFigureProcessor.Process(HandDrawTrapezoid trapezoid)
        {
        }

        void IHandDrawFigureProcessor.Process(HandDrawLine line)
        {
            var l = new Line();
            // Each endpoint is converted and snapped on its own instead of using the bounds, so
            // the line keeps its direction.
            l.StartPoint = SnapService.SnapPoint(ViewService.ViewModel.ToModel(line.StartPoint));
            l.EndPoint = SnapService.SnapPoint(ViewService.ViewModel.ToModel(line.EndPoint));
            l.Name = LocalizationService.Current.GetString("Design", "Line", "Line");
            ApplyDefaultsAndInsert(l);
        }

        void IHandDrawFigureProcessor.Process(HandDrawPolyline figure)
        {
            var shape = new PathShape();
            var f = shape.CreateFigure();

            // Each recognized point becomes a sharp path point, so the shape has straight segments
            // with hard corners.
            foreach (var pnt in figure.Points)
            {
                var shapePoint = shape.CreatePoint();
                shapePoint.Position = SnapService.SnapPoint(ViewService.ViewModel.ToModel(pnt));
                shapePoint.Mode = PathPointMode.Sharp;
                f.Points.Add(shapePoint);
            }

            shape.Figures.Add(f as PathShapeFigure);

            // Whether the path is closed comes from the recognized figure.
            shape.IsClosed = figure.IsClosed;

            ApplyDefaultsAndInsert(shape);
        }

        void IHandDrawFigureProcessor.Process(HandDrawUnknown figure)
        {
            var shape = new PathShape();
            PathShapeService pss = Container.Resolve<PathShapeService>();
            // NewShape points to this shape only while its points are created and is reset to null
            // before insertion.
            pss.NewShape = shape;

            // With ink, each stroke becomes a separate figure in the shape; otherwise the figure's
            // own points form a single figure.
            if (ink != null)
            {
                foreach (var i in ink)
                {
                    var f = shape.CreateFigure();
                    foreach (var pnt in pss.CreateShapePointsFromInk(i, ViewService.ViewModel))
                        f.Points.Add(pnt);
                    shape.Figures.Add(f as PathShapeFigure);
                }
            }
            else
            {
                var f = shape.CreateFigure();
                foreach (var pnt in pss.CreateShapePointsFromInk(figure.Points, ViewService.ViewModel, 0.5))
                    f.Points.Add(pnt);
                shape.Figures.Add(f as PathShapeFigure);
            }

            shape.IsClosed = figure.IsClosed;

            pss.NewShape = null;

            ApplyDefaultsAndInsert(shape);
        }
    }
}
