using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides text margin adorners
	/// </summary>
	public class TextMarginAdorner : PointAdornerBase
	{
        /// <summary>
        /// The logical bounds of the element
        /// </summary>
		private LogicalBounds elementBounds;

        /// <summary>
        /// The support margins
        /// </summary>
        private ISupportTextMargins supportMargins;

	    /// <summary>
	    /// The start margins
	    /// </summary>
	    private Rectangle2D startMarginRectangle;

        /// <summary>
        /// Internal rectangle geometry
        /// </summary>
		private Rectangle2D internalRect;

        /// <summary>
        /// The start point
        /// </summary>
		private Vector2D startPoint;

        public TextMarginAdorner(IContainer container, IDrawingElement element, ResizePoint resizePoint, bool is2D)
            : base(container, element)
        {
            ResizePoint = resizePoint;
            Is2D = is2D;
        }

        /// <summary>
        /// Gets the resize point
        /// </summary>
        public ResizePoint ResizePoint { get; }

        /// <summary>
        /// Gets whether it is 2D one
        /// </summary>
        public bool Is2D { get; }

	    protected override bool IsVisible
	    {
            // The handle is shown only when the element has text margins.
            get { return TextMarginTool.HasMargin(Element); }
	    }

        public override Vector2D Point
        {
            // The position is always derived from the element's margins, so the empty setter
            // deliberately ignores assignments.
            get { return TextMarginTool.GetMarginPoint(Container, Element, ResizePoint.ControlPoint); }
            set { }
        }

        /// <summary>
        /// Draws no overlay
        /// </summary>
        public override void DrawOverlay(IDrawingContext context)
        {
        }

        /// <summary>
        /// Returns the color
        /// </summary>
        protected override Color GetColor()
        {
            return Color.Red;
        }

        /// <summary>
        /// Returns the radius
        /// </summary>
        protected override double GetRadius()
        {
            // Touch handles get a larger radius (15 or 10) than mouse handles (8 or 6) so they are
            // easier to grab.
            if (PointerType == MousePointerType.Mouse)
            {
                return Is2D ? 8 : 6;
            }

            return Is2D ? 15 : 10;
        }

        /// <summary>
        /// Called on start operation
        /// </summary>
        protected override void OnStartOperation(MouseData data)
        {
            // State is captured once at the start, and every move is computed from it rather than
            // added to the previous move. This avoids drift while dragging.
            elementBounds = Container.Resolve<ITransformer>(Element).GetLogicalBounds();
            // The cast result is used without a check, so the element must implement
            // ISupportTextMargins.
            supportMargins = Element as ISupportTextMargins;
            internalRect = new Rectangle2D(Vector2D.Empty, elementBounds.Size);
            startMarginRectangle = supportMargins.ActualTextMargins.ApplyMargins(internalRect);
            // This gives the handle's starting position inside the margin rectangle. For example,
            // control point (1,0) with a margin rectangle at (5,5) of size 30x20 gives (35,5).
            startPoint = ResizePoint.ControlPoint.MultiplyComponents(startMarginRectangle.Size) + startMarginRectangle.Location;
        }
        
        /// <summary>
        /// Called on process operation
        /// </summary>
        protected override void OnProceedOperation(MouseData data)
        {
	        // The pointer is clamped to the element's own bounds, so margins can never push
	        // outside the element.
	        var p = internalRect.Clamp(elementBounds.ToInternalCoords(ViewModel.ToModel(data.Position)));
            // Directions masks the axes this handle may move. For example, (1,0) ignores vertical
            // motion.
            var currentVector = (p - startPoint).MultiplyComponents(ResizePoint.Directions);
            var deltaLocationVector = currentVector.MultiplyComponents(ResizePoint.PivotPoint);
            // Pivot moves the edge's location, and control minus pivot grows the size. With a
            // pivot of 1, moving the left edge by +4 shifts the location by 4 and shrinks the size
            // by 4.
            var deltaSizeVector = currentVector.MultiplyComponents(ResizePoint.ControlPoint) - deltaLocationVector;
            var rect = startMarginRectangle;
	        rect.Location += deltaLocationVector;
            rect.Size += deltaSizeVector;
            supportMargins.CustomTextMargins = CalculateMargins(internalRect, rect);
        }

		private Margins CalculateMargins(Rectangle2D rect1, Rectangle2D rect2)
		{
		    // The order is left, right, top, bottom, each measured inward. Inner rect
		    // (5,5)-(35,25) inside (0,0)-(40,32) gives 5, 5, 5, 7.
		    return new Margins(
		        rect2.Left - rect1.Left,
		        rect1.Right - rect2.Right,
		        rect2.Top - rect1.Top,
		        rect1.Bottom - rect2.Bottom);
		}
	}
}
