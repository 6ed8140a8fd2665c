/*
 * The wall keeps its two endpoints, fill and thickness as automated properties and passes all
 * shape work to one lazily created FloorPlanWallBuilder. Before every bounding-box, corner-port or
 * geometry request, BuilderRefresh copies the current endpoints, ports, connectors and thickness
 * into that builder, so each result reflects the wall's present state. RegisterPorts adds two
 * draggable endpoint ports, four read-only corner ports computed by the builder, and an outline
 * port that carries the wall's line and thickness. Drawing fills the body with a transparent pen,
 * then strokes a separate closed border.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a floor plan wall visual element.
    /// </summary>
    [StoredClass("FloorPlans.Wall")]
    public class FloorPlanWall : VisualElement, ILineElement, ISupportFill, ISupportThickness
    {
        /// <summary>
        /// Null until the first BuilderRefresh call creates it; the same instance is reused
        /// afterwards.
        /// </summary>
        private FloorPlanWallBuilder wallBuilder;

        #region Port Names
        /// <summary>
        /// These ids must match the Ports lookups in StartPort, EndPort and OutlinePort, so
        /// renaming one here breaks that lookup.
        /// </summary>
        private const string startPortName = "start";
        private const string endPortName = "end";
        private const string outlinePortName = "outline";

        private const string leftTopPortName = "leftTop";
        private const string rightTopPortName = "rightTop";
        private const string leftBottomPortName = "leftBottom";
        private const string rightBottomPortName = "rightBottom";
        #endregion

        #region Fields
        /// <summary>
        /// Both endpoints default to the origin, so a new wall has zero length and the builder
        /// returns the midpoint for every corner until the points differ.
        /// </summary>
        public static readonly AutomatedPropertyKey StartPointPropertyKey = new(new Vector2D());
        public static readonly AutomatedPropertyKey EndPointPropertyKey = new(new Vector2D());
        public static readonly AutomatedPropertyKey FillPropertyKey = new();
        /// <summary>
        /// The default of 20 equals FloorPlanWallBuilder.DefaultThickness.
        /// </summary>
        public static readonly AutomatedPropertyKey ThicknessPropertyKey = new(20d);
        #endregion

        #region Methods
        public FloorPlanWall()
        {
            StyleName = "Solid shape";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the start point of the wall.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals]
        [UpdateConnections]
        public Vector2D StartPoint
        {
            get => (Vector2D)GetValue(StartPointPropertyKey);
            set => SetValue(StartPointPropertyKey, value);
        }

        /// <summary>
        /// Gets or sets the end point of the wall.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals]
        [UpdateConnections]
        public Vector2D EndPoint
        {
            get => (Vector2D)GetValue(EndPointPropertyKey);
            set => SetValue(EndPointPropertyKey, value);
        }

        /// <summary>
        /// Gets or sets the fill pattern of the wall.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals]
        [Styled(typeof(ISupportFill))]
        public FillPattern Fill
        {
            get => (FillPattern)GetValue(FillPropertyKey);
            set => SetValue(FillPropertyKey, value);
        }

        /// <summary>
        /// Gets or sets the thickness of the wall.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals]
        [UpdatesConnectionVisuals]
        [UpdatesLayout]
        public double Thickness
        {
            get => (double)GetValue(ThicknessPropertyKey);
            set => SetValue(ThicknessPropertyKey, value);
        }
        #endregion

        /// <summary>
        /// All values are copied on each call rather than once, because endpoints, thickness and
        /// connectors can change between calls.
        /// </summary>
        private void BuilderRefresh()
        {
            if (wallBuilder == null)
            {
                wallBuilder = new FloorPlanWallBuilder();
            }

            wallBuilder.StartPoint = StartPoint;
            wallBuilder.EndPoint = EndPoint;
            wallBuilder.StartPort = StartPort;
            wallBuilder.EndPort = EndPort;
            // The builder scans these connectors for walls attached to the start or end port and
            // mitres the matching corners against them.
            wallBuilder.Connectors = Connectors;
            wallBuilder.Thickness = Thickness;
        }

        /// <summary>
        /// Gets the bounding box of the wall.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            BuilderRefresh();
            return wallBuilder.GetBoundingBox();
        }

        #region Ports

        private ConnectionPort startPort = null;

        public ConnectionPort StartPort
        {
            get
            {
                // The port is cached after the first lookup, so that lookup should happen after
                // RegisterPorts; a null result is looked up again on the next access.
                if(startPort == null)
                {
                    startPort = Ports[startPortName];
                }
                return startPort;
            }
        }

        private ConnectionPort endPort = null;

        public ConnectionPort EndPort
        {
            get
            {
                if (endPort == null)
                {
                    endPort = Ports[endPortName];
                }
                return endPort;
            }
        }

        private FloorPlanWallPort outlinePort = null;

        public FloorPlanWallPort OutlinePort
        {
            get
            {
                if (outlinePort == null)
                {
                    // The as cast yields null when the registered port is not a FloorPlanWallPort,
                    // and the lookup then repeats on every access.
                    outlinePort = Ports[outlinePortName] as FloorPlanWallPort;
                }
                return outlinePort;
            }
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // Dragging this port sets StartPoint from the port's master point and then calls the
            // OnUpdatePort hook.
            RegisterPort(new PointPort(this, startPortName, () => StartPoint, () => 0d, (p) =>
            {
                StartPoint = p.GetMasterPoint();
                OnUpdatePort();
            }, ConnectionPortType.HalfMagnetic));

            RegisterPort(new PointPort(this, endPortName, () => EndPoint, () => 0d, (p) =>
            {
                EndPoint = p.GetMasterPoint();
                OnUpdatePort();
            }, ConnectionPortType.HalfMagnetic));

            //Left Top
            RegisterPort(new PointPort(this, leftTopPortName, () =>
            {
                // Corner ports get no setter, so they only report positions; each read refreshes
                // the builder first.
                BuilderRefresh();
                return wallBuilder.LeftTopPoint;
            }, () => 0d));
            //Right Top
            RegisterPort(new PointPort(this, rightTopPortName, () =>
            {
                BuilderRefresh();
                return wallBuilder.RightTopPoint;
            }, () => 0d));
            //Right Bottom
            RegisterPort(new PointPort(this, rightBottomPortName, () =>
            {
                BuilderRefresh();
                return wallBuilder.RightBottomPoint;
            }, () => 0d));
            //Left Bottom
            RegisterPort(new PointPort(this, leftBottomPortName, () =>
            {
                BuilderRefresh();
                return wallBuilder.LeftBottomPoint;
            }, () => 0d));

            // Other walls' builders look for this port as a connector's master port and read its
            // endpoints and thickness to compute their mitred corners.
            RegisterPort(new FloorPlanWallPort(this, outlinePortName, () => StartPoint, () => EndPoint, () => Thickness));
        }

        /// <summary>
        /// Empty hook that subclasses can override; it runs after a drag moves either endpoint.
        /// </summary>
        protected virtual void OnUpdatePort()
        { }
        #endregion


        protected override void DrawContent(IDrawingContext context)
        {
            // The transparent pen makes this pass draw only the fill; the outline comes from the
            // border geometry drawn next.
            context.DrawGeometry(GetBodyGeomery(), Fill, Pen.Transparent);

            this.DrawGeometry(context, GetBorderGeometry());
        }

        /// <summary>
        /// Each call gets a new path from the builder, so the border's IsFilled and IsClosed
        /// changes never alter the body geometry.
        /// </summary>
        protected DrawingGeometry GetBodyGeomery()
        {
            BuilderRefresh();
            return wallBuilder.GetBodyGeomery();
        }

        protected DrawingGeometry GetBorderGeometry()
        {
            BuilderRefresh();
            return wallBuilder.GetBorderGeometry();
        }
    }
}
