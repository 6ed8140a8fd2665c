namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Represents the advice point an adorner.
    /// </summary>
    public class AimAdorner : PointAdornerBase
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="element"></param>
        public AimAdorner(IContainer container, IDrawingElement element) :
            base(container, element, "", InvalidateMode.Zoom)
        {
        }

        /// <summary>
        /// Stored in view coordinates, exposed in model coordinates.
        /// </summary>
        public Vector2D AimPoint
        {
            get
            {
                return View.ToModel(Point);
            }
            set
            {
                Point = View.ToView(value);
            }
        }

        /// <inheritdoc/>
        protected override void UpdateCore()
        {
            IsHighlighted = true;
        }

        /// <summary>
        /// get Mini-States for different functions.
        /// </summary>
        /// <value>
        /// For the Mini-States see the <see cref="InterfaceStyle"/>.
        /// </value>
        public override string GetStyle()
        {
            return "AimPoint";
        }
    }
}
