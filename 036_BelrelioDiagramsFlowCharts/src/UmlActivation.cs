/*
 * Provides a UML activation bar positioned by its Center. Width and Height are stored separately,
 * while Location, Size and the bounds are derived from them. Three ports are registered: a line
 * port on the left edge, a line port on the right edge, and a free center port. Dragging the
 * center port moves Center.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using Belrelio.Styles;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Activation")]
    public class UmlActivation : VisualElement, ISupportFill
    {
        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty]
        [Styled(typeof(ISupportFill))]
        [UpdatesVisuals]
        public FillPattern Fill
        {
            get { return (FillPattern)GetValue(FillPropertyKey); }
            set { SetValue(FillPropertyKey, value); }
        }

        /// <summary>
        /// The default is passed to the key itself instead of through the attribute; the shown code
        /// does not mark this value as non-null.
        /// </summary>
        public static readonly AutomatedPropertyKey CenterPropertyKey =
            new AutomatedPropertyKey(default(Vector2D));
        [AutomatedProperty]
        [UpdatesVisuals(true)]
        [UpdateConnections]
        public Vector2D Center
        {
            get { return (Vector2D)GetValue(CenterPropertyKey); }
            set { SetValue(CenterPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey HeightPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = 48.0)]
        [UpdateConnections]
        [UpdatesVisuals(true)]
        public double Height
        {
            get { return (double)GetValue(HeightPropertyKey); }
            set { SetValue(HeightPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey WidthPropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals(true)]
        [UpdateConnections]
        [AutomatedProperty(IsNotNull = true, DefaultValue = 20.0)]
        public double Width
        {
            get { return (double)GetValue(WidthPropertyKey); }
            set { SetValue(WidthPropertyKey, value); }
        }

        public Vector2D Size
        {
            get { return new Vector2D(Width, Height); }
            // Writes each component through its own property, so each change goes through SetValue
            // separately.
            set
            {
                Width = value.X;
                Height = value.Y;
            }
        }

        public Vector2D Location
        {
            // Location is the top-left corner; for Center (100, 50), Width 20 and Height 48, it is
            // (90, 26).
            get
            {
                var center = Center;
                return new Vector2D(center.X - Width/2, Center.Y - Height/2);
            }
        }

        public override Rectangle2D GetBoundingBox()
        {
            return new Rectangle2D(Location, Size);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The rectangle is drawn at Location, not at the origin, because the position comes
            // only from Center.
            DrawingExtensions.DrawRectangle(this, context, Location, Size, 0);
        }

        private const string centerPortName = "center";
        protected const string leftPortName = "left";
        protected const string rightPortName = "right";

        public PointPort CenterPort
        {
            get { return Ports[centerPortName] as PointPort; }
        }
        
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Removing the base ports leaves only these three.
            Ports.Clear();
            // The left port runs down the left edge from the top corner; the right port does the
            // same on the right edge. The two differ only in the final flag.
            RegisterPort(new LinePort(this, leftPortName, () => Location, () => Location + new Vector2D(0, Height),
                true));
            RegisterPort(new LinePort(this, rightPortName, () => Location + new Vector2D(Width, 0),
                () => Location + new Vector2D(Width, Height), false));
            RegisterPort(new PointPort(
                this, centerPortName, () => Center, () => 0.0, p =>
                                                                   {
                                                                       // Moving the center port moves the whole bar,
                                                                       // because Center is its only stored position.
                                                                       Center = p.GetMasterPoint();
                                                                   },
                ConnectionPortType.Free));
        }
    }
}
