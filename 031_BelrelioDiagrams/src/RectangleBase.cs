using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Base of the shapes that fill a rotated rectangle: Location is the top-left corner, Size the
    /// unrotated size and Rotation the angle in degrees about Location. The figure is painted in
    /// local coordinates, from (0,0) to Size.
    /// </summary>
    public abstract class RectangleBase : VisualElement, IRectangleElement, ISupportRotation, ISupportFill, INode
    {
        protected const string leftPortName = "left";
        protected const string rightPortName = "right";
        protected const string topPortName = "top";
        protected const string bottomPortName = "bottom";
        protected const string figurePortName = "figure";

        #region Properties
        public static readonly AutomatedPropertyKey LocationPropertyKey = new AutomatedPropertyKey(new Vector2D());

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals(true)]
        [UpdateConnections]
        public Vector2D Location
        {
            get { return (Vector2D)GetValue(LocationPropertyKey); }
            set { SetValue(LocationPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey SizePropertyKey = new AutomatedPropertyKey(new Vector2D(40, 40));

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals(true)]
        [UpdateConnections]
        public Vector2D Size
        {
            get { return (Vector2D)GetValue(SizePropertyKey); }
            set { SetValue(SizePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey RotationPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        [UpdatesVisuals(true)]
        [UpdateConnections]
        public double Rotation
        {
            get { return (double)GetValue(RotationPropertyKey); }
            set { SetValue(RotationPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty]
        [UpdatesVisuals]
        [Styled(typeof(ISupportFill))]
        public FillPattern Fill
        {
            get { return (FillPattern)GetValue(FillPropertyKey); }
            set { SetValue(FillPropertyKey, value); }
        }
        #endregion // Properties

        /// <summary>
        /// The area, width times height.
        /// </summary>
        public double Square
        {
            get { return Size.X * Size.Y; }
        }

        /// <summary>
        /// The rotated rectangle: corner, size and angle.
        /// </summary>
        public LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Location, Size, Rotation);
        }

        /// <summary>
        /// Local coordinates to the parent's: rotate by Rotation, then move to Location.
        /// </summary>
        public AffineTransform GetTransform()
        {
            return AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(Rotation)) * AffineTransform.CreateTranslateTransform(Location);
        }

        /// <summary>
        /// The axis-aligned box around the rotated rectangle.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            return GetLogicalBounds().GetBoundingBox();
        }

        /// <summary>
        /// The figure is painted in local coordinates, inside a transform to Location and Rotation.
        /// </summary>
        public override void Draw(IDrawingContext context)
        {
            context.StartTransform(GetTransform());
            base.Draw(context);
            context.EndTransform();
        }

        /// <summary>
        /// A port on the middle of each side and one on the outline.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            RegisterPort(CreateFigurePort());
            RegisterPort(leftPortName, () => new Vector2D(0, Size.Y / 2), 180);
            RegisterPort(rightPortName, () => new Vector2D(Size.X, Size.Y / 2), 0);
            RegisterPort(topPortName, () => new Vector2D(Size.X / 2, 0), 270);
            RegisterPort(bottomPortName, () => new Vector2D(Size.X / 2, Size.Y), 90);
        }

        /// <summary>
        /// A port anywhere on the outline of the rotated rectangle.
        /// </summary>
        protected ConnectionPort CreateFigurePort()
        {
            return new RectangleFigurePort(this, figurePortName, () => new LogicalBounds(Location, Size, Rotation));
        }

        /// <summary>
        /// The outline port; null when the shape registered none.
        /// </summary>
        public ConnectionPort FigurePort
        {
            get { return Ports.Contains(figurePortName) ? Ports[figurePortName] : null; }
        }

        /// <summary>
        /// The side ports (middle of each side); null when the shape registered none.
        /// </summary>
        public ConnectionPort LeftPort
        {
            get { return Ports.Contains(leftPortName) ? Ports[leftPortName] : null; }
        }

        public ConnectionPort RightPort
        {
            get { return Ports.Contains(rightPortName) ? Ports[rightPortName] : null; }
        }

        public ConnectionPort TopPort
        {
            get { return Ports.Contains(topPortName) ? Ports[topPortName] : null; }
        }

        public ConnectionPort BottomPort
        {
            get { return Ports.Contains(bottomPortName) ? Ports[bottomPortName] : null; }
        }

        /// <summary>
        /// Local coordinates (from the top-left corner, unrotated) to the parent's.
        /// </summary>
        public Vector2D ToExternalCoords(Vector2D point)
        {
            return GetTransform().Apply(point);
        }

        public Vector2D ToInternalCoords(Vector2D point)
        {
            return GetTransform().Inverse().Apply(point);
        }

        /// <summary>
        /// Registers a port at a point given in local coordinates, with its direction in degrees
        /// relative to the shape; both follow Location and Rotation.
        /// </summary>
        protected void RegisterPort(string id, System.Func<Vector2D> getLocalPoint, double rotation)
        {
            RegisterPort(id, () => GetTransform().Apply(getLocalPoint()), () => Rotation + rotation);
        }
    }
}
