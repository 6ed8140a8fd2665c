/*
 * Turns a finished freehand stroke into diagram content inside one change-tracker transaction.
 * Insert stores the stroke's snapped model-space bounds and the recognition options in fields,
 * then calls figure.Process(this), which dispatches back to the overload for the recognized kind.
 * Ellipse, rectangle, diamond, parallelogram and trapezoid strokes become blocks filling those
 * bounds. Lines and open strokes may first connect two flowchart nodes, open eraser polylines
 * delete what they cross, and other strokes become path shapes; each created element gets defaults
 * and goes under the view's root element.
 */
using System.Linq;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.HandDraw;

namespace Belrelio.Diagrams.UI
{
    public class RecognizerFigureBuilder:IHandDrawFigureProcessor, IApplyRecognizedService
    {
        /// <summary>
        /// Per-call state written by Insert before dispatch and read by the Process overloads; it
        /// only has meaning during an Insert call.
        /// </summary>
        private bool disableRecognition;
        private double smoothness;
        private Rectangle2D bounds;
        
        /// <summary>
        /// Services are resolved once here; the container is kept so optional and per-element
        /// services can be resolved later for each stroke.
        /// </summary>
        public RecognizerFigureBuilder(IContainer container)
        {
            Container = container;
            ChangeTracker=container.Resolve<ChangeTracker>();
            ViewService=container.Resolve<IViewService>();
            SnapService=container.Resolve<ISnapService>();
        }

        public IContainer Container { get; private set; }
        public ChangeTracker ChangeTracker { get; private set; }
        public IViewService ViewService { get; private set; }
        public ISnapService SnapService { get; private set; }

        public void Insert(HandDrawFigure figure,bool disableRecognition,double smoothness)
        {
            // Everything the stroke adds or removes, including eraser deletions and new
            // connections, happens inside this single transaction.
            ChangeTracker.BeginTransaction();
            
            // The bounds go from view to model coordinates first; position and size are then
            // snapped separately by the snap service.
            bounds = ViewService.ViewModel.ToModel(figure.Bounds);
            var snapPoint = SnapService.SnapPoint(bounds.Location);
            var snapSize = SnapService.SnapSize(bounds.Size);
            bounds = new Rectangle2D(snapPoint, snapSize);
            
            this.disableRecognition = disableRecognition;
            this.smoothness = smoothness;
            
            // The figure calls the Process overload for its own kind, which reads the fields set
            // above, so those assignments must come before this call.
            figure.Process(this);
            
            ChangeTracker.CommitTransaction();
        }

        // The freehand tool's stroke ends here.
        void IApplyRecognizedService.Apply(HandDrawFigure figure, bool disableRecognition, double smoothness) => Insert(figure, disableRecognition, smoothness);

        /// <summary>
        /// Defaults are optional: with no IDefaultValuesService registered, the element keeps the
        /// values its creator set. Insertion always targets the root element of the current view
        /// model.
        /// </summary>
        private void ApplyDefaultsAndInsert(Element element)
        {
            var options = Container.ResolveOptional<IDefaultValuesService>();
            options?.SetDefaultValuesTo(element);
            
            ViewService.ViewModel.GetRootElement().InsertElement(element);
        }
        
        /// <summary>
        /// Each block overload places its shape in the snapped stroke bounds, with style Normal and
        /// a name from the current localization service.
        /// </summary>
        void IHandDrawFigureProcessor.Process(HandDrawEllipse ellipse)
        {
            var elementToInsert = new EllipseBlock
            {
                Location = bounds.Location,
                Size = bounds.Size,
                StyleName = "Normal",
                Name = LocalizationService.Current.GetString("Design", "Ellipse", "Ellipse")
            };

            ApplyDefaultsAndInsert(elementToInsert);
        }

        void IHandDrawFigureProcessor.Process(HandDrawRectangle rectangle)
        {
            var elementToInsert = new RectangleBlock
            {
                Location = bounds.Location,
                Size = bounds.Size,
                StyleName = "Normal",
                Name = LocalizationService.Current.GetString("Design", "Rectangle", "Rectangle")
            };

            ApplyDefaultsAndInsert(elementToInsert);
        }

        void IHandDrawFigureProcessor.Process(HandDrawDiamond diamond)
        {
            var elementToInsert = new Diamond
            {
                Location = bounds.Location,
                Size = bounds.Size,
                StyleName = "Normal",
                Name = LocalizationService.Current.GetString("Design", "Diamond", "Diamond")
            };

            ApplyDefaultsAndInsert(elementToInsert);
        }

        void IHandDrawFigureProcessor.Process(HandDrawParallelogram parallelogram)
        {
            var elementToInsert = new Parallelogram
            {
                Location = bounds.Location,
                Size = bounds.Size,
                StyleName = "Normal",
                Name = LocalizationService.Current.GetString("Design", "Parallelogram", "Parallelogram")
            };

            ApplyDefaultsAndInsert(elementToInsert);
        }

        void IHandDrawFigureProcessor.Process(HandDrawTrapezoid trapezoid)
        {
            var elementToInsert = new Trapezium
            {
                Location = bounds.Location,
                Size = bounds.Size,
                StyleName = "Normal",
                Name = LocalizationService.Current.GetString("Design", "Trapezoid", "Trapezoid")
            };

            ApplyDefaultsAndInsert(elementToInsert);
        }

        /// <summary>
        /// A straight stroke between two distinct nodes becomes a connection. Otherwise each end
        /// point is converted and snapped on its own instead of being taken from the snapped
        /// bounds.
        /// </summary>
        void IHandDrawFigureProcessor.Process(HandDrawLine line)
        {
            var isConnected = TryCreateConnection(line.StartPoint, line.EndPoint);
            if (isConnected)
            {
                return;
            }

            var elementToInsert = new LinePrimitive
            {
                StartPoint = SnapService.SnapPoint(ViewService.ViewModel.ToModel(line.StartPoint)),
                EndPoint = SnapService.SnapPoint(ViewService.ViewModel.ToModel(line.EndPoint)),
                StyleName = "Normal",
                Name = LocalizationService.Current.GetString("Design", "Line", "Line")
            };

            ApplyDefaultsAndInsert(elementToInsert);
        }

        void IHandDrawFigureProcessor.Process(HandDrawPolyline figure)
        {
            // Only open strokes can erase or connect; a closed polyline always becomes a path
            // shape.
            if (!figure.IsClosed)
            {
                // The eraser check runs first, so an eraser stroke that hits something deletes
                // instead of connecting.
                var isErase = TryApplyEraser(figure);
                
                if (isErase)
                {
                    return;
                }
                
                // Only the first and last points decide the connection; the points between them
                // are ignored.
                var isConnected = TryCreateConnection(figure.Points.First(),figure.Points.Last());
                if (isConnected)
                {
                    return;
                }
            }
            
            var elementToInsert = PathShapeBlock.CreateWithStandardPorts();
            
            var figureToInsert= elementToInsert.CreateFigure();

            // Each ink point becomes one snapped model-space path point in Line mode, so the shape
            // keeps the stroke's vertices joined by straight segments.
            foreach (var point in figure.Points)
            {
                var positionPoint=SnapService.SnapPoint(ViewService.ViewModel.ToModel(point));
                var pointToInsert = elementToInsert.CreatePoint();
                pointToInsert.Position = positionPoint;
                pointToInsert.Mode = PathPointMode.Line;
                figureToInsert.Points.Add(pointToInsert);
            }
            
            elementToInsert.Figures.Add(figureToInsert as PathShapeFigure);
            // IsClosed follows the stroke, so an open polyline yields an open path.
            elementToInsert.IsClosed = figure.IsClosed;
            
            ApplyDefaultsAndInsert(elementToInsert);
        }

        /// <summary>
        /// Returns false, so the caller carries on, when the stroke is not an eraser or crosses
        /// nothing.
        /// </summary>
        private bool TryApplyEraser(HandDrawPolyline figure)
        {
            if (!figure.IsEraser)
            {
                return false;
            }

            // Hits are found by bounding-box intersection with the snapped stroke bounds, not with
            // the stroke's path; invisible and locked elements are skipped.
            var hitted=ViewService.ViewModel.GetElementsOnSurface(false)
                .Where(DrawingTreeUtilities.IsActualVisible)
                .Where(x=>!DrawingTreeUtilities.IsActualLocked(x))
                .Where(el=>Rectangle2D.IsCross(bounds, el.GetBoundingBox()))
                .ToList();
            
            if(hitted.Count==0)
            {
                return false;
            }
            
            // The selection is cleared before any removal so that it cannot refer to deleted
            // elements.
            Container.Resolve<SelectionService>().Clear();

            foreach (var item in hitted)
            {
                item.Parent.Elements.Remove(item);
                // After each removal, the design-time behaviour of every element left in the root
                // tree gets OnElementDeleted for the removed item.
                foreach (var processElement in ViewService.ViewModel.GetRootElement().Elements.GetItemsInTree())
                {
                    var behaviour = Container.Resolve<IDesignTimeBehaviour>(processElement);
                    behaviour.OnElementDeleted(item);
                }
            }

            return true;
        }
        
        /// <summary>
        /// Unrecognized strokes skip the eraser check; open ones may still become connections, and
        /// the rest become path shapes built from the ink.
        /// </summary>
        void IHandDrawFigureProcessor.Process(HandDrawUnknown figure)
        {
            if (!figure.IsClosed)
            {
                var isConnected = TryCreateConnection(figure.Points.First(),figure.Points.Last());
                if (isConnected)
                {
                    return;
                }
            }
            
            var elementToInsert = PathShapeBlock.CreateWithStandardPorts();

            var shapeService = Container.Resolve<PathShapeService>();
            // NewShape is set only while the service builds points from the ink, and it is cleared
            // before the element is inserted.
            shapeService.NewShape = elementToInsert;
            
            var figureToInsert= elementToInsert.CreateFigure();

            // The raw view-space ink goes in along with the view model, and the smoothness given
            // to Insert is passed on here.
            var points=
                shapeService.CreateShapePointsFromInk(figure.Points,ViewService.ViewModel, smoothness);
            
            foreach (var point in points)
            {
                figureToInsert.Points.Add(point);
            }
            
            elementToInsert.Figures.Add(figureToInsert as PathShapeFigure);
            elementToInsert.IsClosed = figure.IsClosed;
            
            shapeService.NewShape = null;
            
            ApplyDefaultsAndInsert(elementToInsert);
        }

        /// <summary>
        /// Returns true only when recognition is enabled, both points hit distinct nodes that have
        /// figure ports, and the view root is a page of a flow-type document. In that case a
        /// connection made by the first node's auto-connect behaviour is inserted and its ports
        /// attached; in every other case nothing changes and the caller builds a shape.
        /// </summary>
        private bool TryCreateConnection(Vector2D fromPoint,Vector2D toPoint)
        {
            if (!disableRecognition)
            {
                var model = ViewService.ViewModel;
                var fromPointModel = model.ToModel(fromPoint);
                var toPointModel = model.ToModel(toPoint);
            
                var fromNode = GetNode(fromPointModel);
                var toNode = GetNode(toPointModel);

                var doc = model.GetRootElement() as Page;
                
                if (doc?.GetDocument()?.DocumentType is FlowDocumentTypeBase && 
                    fromNode!=null && toNode!=null && fromNode!=toNode)
                {
                    var autoConnectable = Container.Resolve<IAutoConnectable>(fromNode);
                    var connection = autoConnectable.CreateConnection();
                    model.GetRootElement().InsertElement(connection as Element);
                    
                    // The start port goes to the node under the first point and the end port to
                    // the node under the last point, so the connection follows the drawing
                    // direction.
                    fromNode.FigurePort.Connect(connection.StartPort);
                    toNode.FigurePort.Connect(connection.EndPort);
                    return true;
                }
                
            }

            return false;
        }

        /// <summary>
        /// Hit-tests the model point, walks OutwardAll from the hit, and returns the first INode
        /// that has a figure port, or null when none does.
        /// </summary>
        private INode GetNode(Vector2D point)
        {
            return ViewService.ViewModel.HitTest(point).OutwardAll()
                .Select(el=> new { el, node = el as INode})
                .Where(c=>c.node!=null && c.node.FigurePort!=null)
                .Select(x=>x.node)
                .FirstOrDefault();
        }
    }
}
