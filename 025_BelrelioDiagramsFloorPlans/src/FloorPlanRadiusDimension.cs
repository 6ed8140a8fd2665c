using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents radius or diameter dimension <see cref="VisualElement"/> with a center cross and a text callout.
    /// </summary>
    [StoredClass("FloorPlans.RadiusDimension")]
    public class FloorPlanRadiusDimension : FloorPlanDimensionBase
    {
        #region Automated properties definition
        /// <summary>
        /// Describe automated <see cref="AutomatedPropertyKey"/> for <see cref="CalloutVector"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey CalloutVectorPropertyKey =
            new AutomatedPropertyKey(new Vector2D(10, 10));

        /// <summary>
        /// Describe automated <see cref="AutomatedPropertyKey"/> for <see cref="Kind"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Describe automated <see cref="AutomatedPropertyKey"/> for <see cref="TextPrefix"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey TextPrefixPropertyKey = new AutomatedPropertyKey();
        #endregion

        #region Automated properties properties
        /// <summary>
        /// Gets or sets dimension text callout vector starting from <see cref="VisualElement.EndPoint"/>.
        /// When trying to change here value to <see langword="null"/> property same as <see cref="DependencyProperty.ClearValue"/> is called instead.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Vector2D CalloutVector
        {
            // The key default is the vector (10, 10), so a new dimension places its callout 10
            // units right and 10 units along Y from the end point.
            get { return (Vector2D)GetValue(CalloutVectorPropertyKey); }
            set { SetValue(CalloutVectorPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets dimension type.
        /// When trying to change here value to <see langword="null"/> property same as <see cref="DependencyProperty.ClearValue"/> is called instead.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = FloorPlanRadiusDimensionKind.ArcRadius, IsNotNull = true)]
        public FloorPlanRadiusDimensionKind Kind
        {
            get { return (FloorPlanRadiusDimensionKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets prefix to be rendered before the dimension text.	
        /// </summary>	
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = "R", IsNotNull = true)]
        public string TextPrefix
        {
            get { return (string)GetValue(TextPrefixPropertyKey); }
            set { SetValue(TextPrefixPropertyKey, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FloorPlanRadiusDimension"/> class
        /// </summary>
        public FloorPlanRadiusDimension()
        {
            TextBackground = FillPattern.White;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets size of cross start and end points.
        /// </summary>
        /// <value>Size in pixels of cross drawn at end points.</value>
        protected double CrossSideLength
        {
            get { return 10; }
        }

        /// <summary>
        /// Gets size of text callout to be used as extended cross drawn for text.
        /// </summary>
        /// <value>Size in pixels.</value>
        protected double TextCalloutSize
        {
            // Capped at 40 and never longer than the distance between the points, so a short
            // dimension gets a short text leader; it is 0 when the points coincide.
            get { return Math.Min(40, (StartPoint - EndPoint).Length); }
        }

        /// <summary>
        /// Gets arrow length to be used as for arrows drawing
        /// </summary>
        protected override double ArrowLength
        {
            // Same cap as the text callout, so arrow heads never exceed the dimension length.
            get { return Math.Min(40, (StartPoint - EndPoint).Length); }
        }

        /// <summary>
        /// Gets or sets dimension text callout point.
        /// </summary>
        /// <remarks>This is not a dependent/automated property. Internally property convert given coordinates to the <see cref="CalloutVector"/> automated dependent property.
        /// This property is also used by the callout connection port.</remarks>
        public Vector2D CalloutPoint
        {
            // CalloutVector is stored relative to EndPoint, so moving EndPoint carries the callout
            // point along with it.
            get { return EndPoint + CalloutVector; }
            set { CalloutVector = value - EndPoint; }
        }

        /// <summary>
        /// Gets actual dimension model text.
        /// </summary>
        public override string DigitalText
        {
            get
            {
                // The number is the callout length, not the start-to-end distance; for example,
                // prefix "R" and a callout length converting to 12.345 gives "R 12.35", since
                // "0.##" keeps at most two decimals.
                return TextPrefix + " " +
                       String.Format("{0:0.##}", ConvertToDrawingUnit(CalloutVector.Length));
            }
        }

        /// <summary>
        /// Gets or sets text position
        /// </summary>        
        public override Vector2D TextPosition { get; set; }

        /// <summary>
        /// Overwritten by DrawText on every draw, so it reflects the last rendered layout rather
        /// than any stored setting.
        /// </summary>
        Vector2D textPivot = new Vector2D(0.5, 0.5);
        /// <summary>
        /// Gets text pivot used for pinning text 
        /// </summary>
        public override Vector2D TextPivot { get { return textPivot; } }
        #endregion

        #region VisualElement implementation

        /// <summary>
        /// When overridden in a derived class gets figure bounding box
        /// </summary>
        /// <returns>Element <see cref="Rectangle2D"/>  bounding box</returns>
        public override Rectangle2D GetBoundingBox()
        {
            // Covers only the start-to-end segment; GetPositiveRectangle normalizes the rectangle
            // when EndPoint lies left of or above StartPoint.
            return (new Rectangle2D(StartPoint, EndPoint - StartPoint)).GetPositiveRectangle();
        }
        #endregion

        #region VisualElement implementation


        /// <summary>
        /// Returns the point at distance p from StartPoint along the direction toward EndPoint, so
        /// p equal to the distance gives EndPoint and larger values run past it.
        /// </summary>
        protected Vector2D GetPoint(double p)
        {
            return StartPoint + (EndPoint - StartPoint).GetReScaleVector(p);
        }

        /// <summary>
        /// Draws text supporting variable sign (-1, 0 , 1).
        /// </summary>
        /// <param name="context">The <see cref="IDrawingContext"/> where to draw text</param>
        /// <param name="point">Point on the center of the end dimension</param>
        /// <param name="sign">Text sign.</param>
        protected void DrawText(IDrawingContext context, Vector2D point, int sign)
        {
            // The sign selects the side: -1 puts the leader and right-aligned text to the left, 1
            // puts them to the right, and 0 centres the text on the point without a leader; other
            // values draw nothing.
            switch (sign)
            {
                case -1:
                    // This draw call also updates TextPosition and the pivot, so whatever reads
                    // them afterwards sees the layout from the latest draw.
                    TextPosition = point + new Vector2D(-TextCalloutSize, 0);
                    textPivot = new Vector2D(1, 0.5);
                    this.DrawLine(context, point, TextPosition);
                    context.DrawText(ActualText,
                     TextPosition,
                     textPivot, TextAlign.Right,
                     this.GetFont(), TextFill, TextBackground);
                    break;

                case 0:
                    TextPosition = point;
                    textPivot = new Vector2D(0.5, 0.5);
                    context.DrawCentralText(ActualText, 0, TextPosition, this.GetFont(), TextFill, TextBackground);
                    break;

                case 1:
                    TextPosition = point + new Vector2D(TextCalloutSize, 0);
                    textPivot = new Vector2D(0, 0.5);
                    this.DrawLine(context, point, TextPosition);
                    context.DrawText(ActualText,
                          TextPosition,
                          textPivot, TextAlign.Left,
                          this.GetFont(), TextFill, TextBackground);
                    break;
            }
        }

        /// <summary>
        /// Draws owner element content
        /// </summary>
        /// <param name="context">The drawing context to be used for element drawing</param>
        protected override void DrawContent(IDrawingContext context)
        {
            var vector = CalloutVector;
            var calloutSize = vector.Length;
            var distance = (EndPoint - StartPoint).Length;

            // When the points coincide there is no direction for GetPoint to scale, so nothing at
            // all is drawn, not even the cross.
            if (distance < 1e-9) return;
            //Draw center cross
            this.DrawLine(context, EndPoint + new Vector2D(-CrossSideLength, 0), EndPoint + new Vector2D(CrossSideLength, 0));
            this.DrawLine(context, EndPoint + new Vector2D(0, -CrossSideLength), EndPoint + new Vector2D(0, CrossSideLength));

            switch (Kind)
            {
                case FloorPlanRadiusDimensionKind.ArcRadius:
                    DrawArrow(context, StartPoint, GetPoint(distance + calloutSize), false);
                    // The X difference is rounded before taking its sign, so points less than half
                    // a unit apart horizontally give 0 and the text is centred.
                    DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    break;

                case FloorPlanRadiusDimensionKind.RadiusOutside:
                    // The callout only fits between the points when it is shorter than their
                    // distance; otherwise the arrow starts from EndPoint and the text is centred
                    // on StartPoint.
                    if (distance > calloutSize)
                    {
                        DrawArrow(context, StartPoint, GetPoint(distance - calloutSize), false);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    }
                    else
                    {
                        DrawArrow(context, EndPoint, GetPoint(distance - calloutSize), false);
                        DrawText(context, StartPoint, 0);
                    }
                    break;

                case FloorPlanRadiusDimensionKind.Radius:
                    if (distance > calloutSize)
                    {
                        this.DrawLine(context, StartPoint, EndPoint);
                        DrawArrow(context, EndPoint, GetPoint(distance - calloutSize), true);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    }
                    else
                    {
                        DrawArrow(context, EndPoint, GetPoint(distance - calloutSize), false);
                        DrawText(context, StartPoint, 0);
                    }
                    break;

                case FloorPlanRadiusDimensionKind.Diameter:
                    if (distance > calloutSize)
                    {
                        DrawArrow(context, StartPoint, GetPoint(distance + calloutSize), false);
                        DrawArrow(context, EndPoint, GetPoint(distance - calloutSize), true);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    }
                    else
                    {
                        // Both arrows span the segment that reaches calloutSize on either side of
                        // EndPoint, drawn in opposite directions, to mark a diameter too short to
                        // hold the callout inside it.
                        DrawArrow(context, GetPoint(distance - calloutSize), GetPoint(distance + calloutSize), false);
                        DrawArrow(context, GetPoint(distance + calloutSize), GetPoint(distance - calloutSize), true);
                        DrawText(context, EndPoint, 0);
                    }
                    break;


                case FloorPlanRadiusDimensionKind.DiameterOutside:
                    if (distance > calloutSize)
                    {
                        DrawArrow(context, StartPoint, GetPoint(distance - calloutSize), false);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    }
                    else
                    {
                        DrawArrow(context, GetPoint(distance - calloutSize), GetPoint(distance + calloutSize), false);
                        DrawArrow(context, GetPoint(distance + calloutSize), GetPoint(distance - calloutSize), true);
                        DrawText(context, EndPoint, 0);
                    }
                    break;
            }
        }
        #endregion              

        #region Connections

        private const string calloutPortName = "callout";

        private ConnectionPort calloutPort;

        /// <summary> 
        /// Gets port associated with the callout point on the element.
        /// </summary> 
        public ConnectionPort CalloutPort
        {
            get
            {
                // The port is looked up lazily, so this property must not be read before
                // RegisterPorts has run.
                if (calloutPort == null)
                    calloutPort = Ports[calloutPortName];
                return calloutPort;
            }
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            RegisterPort(new PointPort(this, calloutPortName,
                () => CalloutPoint,
                () => 0,
                OnUpdateCalloutPort, ConnectionPortType.Editor));
        }

        void OnUpdateCalloutPort(Connector c)
        {
            var p = c.GetMasterPoint();
            // The 1e-9 tolerance stops a connector that has not moved from rewriting CalloutVector
            // and raising OnUpdatePort again.
            if ((p - CalloutPoint).Length > 1e-9)
            {
                CalloutPoint = p;
                OnUpdatePort();
            }            
        }
        #endregion        
    }
}
