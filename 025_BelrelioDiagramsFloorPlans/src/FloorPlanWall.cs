using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents linear <see cref="VisualElement"/> with internal settings.
    /// </summary>
    [StoredClass("FloorPlans.Wall")]
    public class FloorPlanWall : VisualElement, ILineElement, ISupportFill, ISupportThickness
    {
        #region Automated properties definition
        /// <summary>
        /// Describes <see cref="AutomatedPropertyKey"/> for <see cref="StartPoint"/> dependency property.
        /// </summary>
        public static readonly AutomatedPropertyKey StartPointPropertyKey =
            new AutomatedPropertyKey(default(Vector2D));

        /// <summary>
        /// Describes <see cref="AutomatedPropertyKey"/> for <see cref="EndPoint"/> dependency property.
        /// </summary>
        public static readonly AutomatedPropertyKey EndPointPropertyKey =
            new AutomatedPropertyKey(default(Vector2D));

        /// <summary>
        /// Presents <see cref="AutomatedPropertyKey"/> for <see cref="Fill"/> dependency property.
        /// </summary>
        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Presents <see cref="AutomatedPropertyKey"/> for <see cref="Thickness"/> dependency property.
        /// </summary>
        public static readonly AutomatedPropertyKey ThicknessPropertyKey = new AutomatedPropertyKey(20.0);
        #endregion

        #region Automated properties
        /// <summary>
        /// Gets or sets <see cref="VisualElement"/> start <see cref="Vector2D"/>.
        /// When trying to change here value to <see langword="null"/> property same as <see cref="DependencyProperty.ClearValue"/> is called instead.
        /// </summary>
        [UpdatesVisuals]
        [UpdateConnections]
        [AutomatedProperty]
        public Vector2D StartPoint
        {
            get { return (Vector2D) GetValue(StartPointPropertyKey); }
            set { SetValue(StartPointPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets <see cref="VisualElement"/> end <see cref="Vector2D"/>.
        /// When trying to change here value to <see langword="null"/> property same as <see cref="DependencyProperty.ClearValue"/> is called instead.
        /// </summary>
        [UpdatesVisuals]
        [UpdateConnections]
        [AutomatedProperty]
        public Vector2D EndPoint
        {
            get { return (Vector2D) GetValue(EndPointPropertyKey); }
            set { SetValue(EndPointPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets <see cref="VisualElement"/> internal background <see cref="FillPattern"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The fill is painted beneath any <see cref="FigureElement.Content"/> content; it will be obfuscated by the content and any border
        /// </para>
        /// <para>
        /// In desing time the property is accesible through the style <see cref="ISupportFill"/> property.
        /// </para>
        /// </remarks>
        [Styled(typeof (ISupportFill))]
        [AutomatedProperty]
        [UpdatesVisuals]
        public FillPattern Fill
        {
            get { return (FillPattern) GetValue(FillPropertyKey); }
            set { SetValue(FillPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets <see cref="VisualElement"/> thickness.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty]
        [UpdatesConnectionVisuals]
        [UpdatesLayout]
        public double Thickness
        {
            get { return  (double) GetValue(ThicknessPropertyKey); }
            set { SetValue(ThicknessPropertyKey, value); }
        }        
				
        #endregion

        #region Private properties

        /// <summary>
        /// Copies the current properties into one shared builder before every geometry query,
        /// because the builder keeps no link to the wall and would otherwise answer with outdated
        /// values.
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
            // The builder is given the ports and connectors as well as the points, so the outline
            // it produces can depend on what is attached to this wall.
            wallBuilder.Connectors = Connectors;
            wallBuilder.Thickness = Thickness;
            
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Creates new <see cref="FloorPlanWall"/> instance
        /// </summary>
        
        public FloorPlanWall()
        {
            // A new wall takes the "Solid shape" style by default.
            StyleName = "Solid shape";
        }

        #endregion


        #region VisualElement Implementation

        /// <summary>
        /// When overridden in a derived class gets figure bounding box
        /// </summary>
        /// <returns>Element <see cref="Rectangle2D"/>  bounding box</returns>
        public override Rectangle2D GetBoundingBox()
        {
            BuilderRefresh();
            return wallBuilder.GetBoundingBox();
        }
        #endregion

        #region Connections

        /// <summary>
        /// These port names are looked up by string in Ports, so renaming one breaks the lazy port
        /// getters below.
        /// </summary>
        const string startPortName = "start";
        const string endPortName = "end";
        const string outlinePortName = "outline";

        const string leftTopPortName = "leftTop";
        const string rightTopPortName = "rightTop";
        const string rightBottomPortName = "rightBottom";
        const string leftBottomPortName = "leftBottom";
        private FloorPlanWallBuilder wallBuilder;

        private ConnectionPort startPort;

        /// <summary> 
        /// Get connection port by name using index notation
        /// </summary> 
        public ConnectionPort StartPort { get { if (startPort == null) startPort = Ports[startPortName]; return startPort; } }

        private ConnectionPort endPort;
        /// <summary> 
        /// Gets connection port by name using index notation
        /// </summary> 
        public ConnectionPort EndPort { get { if (endPort == null) endPort = Ports[endPortName]; return endPort; } }

        private FloorPlanWallPort outlinePort;

        /// <summary> 
        /// Gets connection port by name using index notation
        /// </summary> 
        public FloorPlanWallPort OutlinePort { get { if (outlinePort == null) outlinePort = Ports[outlinePortName] as FloorPlanWallPort; return outlinePort; } }

        /// <summary>
        /// If overriden in derived class registers custom connection ports.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            RegisterPort(new PointPort(this, startPortName,
                () => StartPoint,
                () => 0,
                (p) =>
                {
                    // The connector's master point replaces the endpoint, so dragging the
                    // connected element moves this wall end with it.
                    StartPoint = p.GetMasterPoint();
                    OnUpdatePort();
                }, ConnectionPortType.Editor));
            RegisterPort(new PointPort(this, endPortName,
                () => EndPoint,
                () => 0,
                (p) =>
                {
                    EndPoint = p.GetMasterPoint();
                    OnUpdatePort();
                }, ConnectionPortType.Editor));

            // The corner getters refresh the builder at each call, so the corners follow the
            // current thickness and endpoints.
            RegisterPort(new PointPort(this, leftTopPortName, 
                () => { BuilderRefresh(); return wallBuilder.LeftTopPoint; }, () => 0));
            RegisterPort(new PointPort(this, rightTopPortName, () => { BuilderRefresh(); return wallBuilder.RightTopPoint; }, () => 0));
            RegisterPort(new PointPort(this, rightBottomPortName, () => { BuilderRefresh(); return wallBuilder.RightBottomPoint; }, () => 0));
            RegisterPort(new PointPort(this, leftBottomPortName, () => { BuilderRefresh(); return wallBuilder.LeftBottomPoint; }, () => 0));
            // The outline port reads the points and thickness through delegates, so it always sees
            // their current values.
            RegisterPort(new FloorPlanWallPort(this, outlinePortName, () => StartPoint, () => EndPoint, () => Thickness));

        }

        /// <summary>
        /// Occurs when characteristic points are changed throught ports.
        /// </summary>
        protected virtual void OnUpdatePort()
        {

        }
        #endregion

        #region VisualElement Implementation
        /// <summary>
        /// When overridden in a derived class draws the content of the custom <see cref="VisualElement"/>
        /// </summary>
        ///<param name="context">The drawing context to be used for element drawing</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The body is filled with a transparent pen and the border is drawn separately
            // afterwards, which keeps the border on top of the fill.
            context.DrawGeometry(GetBodyGeomery(), Fill, Pen.Transparent);
            this.DrawGeometry(context, GetBorderGeometry());
        }

        /// <summary>
        /// Calculates geometry of the body and borders.
        /// </summary>
        protected DrawingGeometry GetBodyGeomery()
        {
            BuilderRefresh();
            return wallBuilder.GetBodyGeomery();
        }

        /// <summary>
        /// Calculate geometry for the borders.
        /// </summary>
        /// <returns></returns>
        protected DrawingGeometry GetBorderGeometry()
        {
            BuilderRefresh();
            return wallBuilder.GetBorderGeometry();
        }
        #endregion
    }

}
