/*
 * A rectangle placed by its centre point, whose fill, centre, width and height are automated
 * properties; changing the centre or the size refreshes the visuals and the connections. Location
 * and the bounding box come from Center minus half the size. The inherited ports are replaced with
 * vertical line ports on the left and right edges and a point port at the centre, and dragging
 * that port moves the whole element.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Activation.
    /// </summary>
    [StoredClass("Uml.Activation")]
    public class UmlActivation : VisualElement, ISupportFill
    {
        [AutomatedProperty, UpdatesVisuals, Styled(typeof(ISupportFill))]
        public FillPattern Fill
        {
            get => (FillPattern)GetValue(FillPropertyKey);
            set => SetValue(FillPropertyKey,value);
        }
        [AutomatedProperty, UpdateConnections, UpdatesVisuals(true)]
        public Vector2D Center
        {
            get => (Vector2D)GetValue(CenterPropertyKey);
            set => SetValue(CenterPropertyKey,value);
        }
        [AutomatedProperty(DefaultValue = 48.0,IsNotNull = true), UpdatesVisuals(true), UpdateConnections]
        public double Height
        {
            get => (double)GetValue(HeightPropertyKey);
            set => SetValue(HeightPropertyKey,value);
        }
        [AutomatedProperty(DefaultValue = 20.0,IsNotNull = true), UpdatesVisuals(true), UpdateConnections]
        public double Width
        {
            get => (double)GetValue(WidthPropertyKey);
            set => SetValue(WidthPropertyKey,value);
        }

        /// <summary>
        /// Setting Size writes Width first and then Height, so each one raises its own property
        /// change.
        /// </summary>
        public Vector2D Size
        {
            get => new(Width, Height);
            set
            {
                Width = value.X;
                Height = value.Y;
            }
        }

        /// <summary>
        /// Top-left corner; e.g. Center (100,100) with the default 20 by 48 gives (90,76).
        /// </summary>
        public Vector2D Location => new(Center.X - Width/2, Center.Y - Height/2);

        private const string centerPortName = "center";
        protected const string leftPortName = "left";
        protected const string rightPortName = "right";

        public override Rectangle2D GetBoundingBox()
        {
            return new(Location, Size);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // Drawn at Location in the element's own coordinates, with corner radius 0.
            this.DrawRectangle(context, Location, Size, 0);
        }

        public static readonly AutomatedPropertyKey FillPropertyKey = new();
        /// <summary>
        /// Center defaults to the zero vector; the Width and Height defaults come from their
        /// property attributes.
        /// </summary>
        public static readonly AutomatedPropertyKey CenterPropertyKey = new(new Vector2D());
        public static readonly AutomatedPropertyKey HeightPropertyKey = new();
        public static readonly AutomatedPropertyKey WidthPropertyKey = new();

        public PointPort? CenterPort => Ports[centerPortName] as PointPort;

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Removes the ports the base registered, so only the three below remain.
            Ports.Clear();
            // The port ends are lambdas, so they follow later moves and resizes without
            // registering the ports again.
            RegisterPort(new LinePort(this, leftPortName, () => Location, () => Location + new Vector2D(0, Height)));
            RegisterPort(new LinePort(this, rightPortName, () => Location + new Vector2D(Width, 0),
                () => Location + new Vector2D(Width, Height), false));
            // Dragging this port sets Center to the port's master point, which moves the whole
            // activation with it.
            RegisterPort(new PointPort(this, centerPortName, () => Center, () => 0,p => Center = p.GetMasterPoint()));
        }
    }
}
