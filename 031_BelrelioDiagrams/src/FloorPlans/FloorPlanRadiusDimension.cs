/*
 * Draws a radius or diameter mark. EndPoint is the circle centre and gets a cross, the
 * CalloutVector length is the radius, and StartPoint is where the leader starts. Arrows run to the
 * points at distance l − d and l + d from StartPoint along the start-to-end line, where l is the
 * start-to-end distance and d the radius. The choice depends on Kind and on whether StartPoint
 * lies beyond the radius. DrawText places the label and records TextPosition and the pivot as it
 * draws. A connection port exposes CalloutPoint for linking.
 */
using System;
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a radius dimension.
    /// </summary>
    [StoredClass("FloorPlans.RadiusDimension")]
    public class FloorPlanRadiusDimension: FloorPlanDimensionBase
    {
        #region Fields
        /// <summary>
        /// The same name registers the port and later looks it up in Ports.
        /// </summary>
        private const string calloutPortName = "callout";
        /// <summary>
        /// Filled on first read of CalloutPort and reused afterwards.
        /// </summary>
        private ConnectionPort calloutPort;
        /// <summary>
        /// Overwritten by every DrawText call, so TextPivot reports the side chosen in the last
        /// draw.
        /// </summary>
        private Vector2D textPivot = new Vector2D(0.5, 0.5);
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public FloorPlanRadiusDimension()
        {
            TextBackground = FillPattern.White;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the vector from the end point to the callout.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Vector2D CalloutVector
        {
            get
            {
                return (Vector2D) GetValue(CalloutVectorPropertyKey);
            }
            set
            {
                SetValue(CalloutVectorPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the kind of the dimension.
        /// </summary>
        [AutomatedProperty(DefaultValue = FloorPlanRadiusDimensionKind.ArcRadius, IsNotNull = true)]
        [UpdatesVisuals]
        public FloorPlanRadiusDimensionKind Kind
        {
            get
            {
                return (FloorPlanRadiusDimensionKind) GetValue(KindPropertyKey);
            }
            set
            {
                SetValue(KindPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the text prefix of the dimension text.
        /// </summary>
        [AutomatedProperty(DefaultValue = "R", IsNotNull = true)]
        [UpdatesVisuals]
        public string TextPrefix
        {
            get
            {
                return (string) GetValue(TextPrefixPropertyKey);
            }
            set
            {
                SetValue(TextPrefixPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets a length of a side of a cross at the center of the dimension.
        /// </summary>
        protected double CrossSideLength => 10;

        /// <summary>
        /// Gets a length of a callout for a dimension text.
        /// </summary>
        protected double TextCalloutSize => Math.Min(40, (StartPoint - EndPoint).Length);

        /// <inheritdoc />
        protected override double ArrowLength => Math.Min(40, (StartPoint - EndPoint).Length);

        /// <summary>
        /// Gets or sets a point of callout.
        /// </summary>
        public Vector2D CalloutPoint
        {
            get
            {
                // The callout is stored as an offset from EndPoint, so it moves with the centre.
                return EndPoint + CalloutVector;
            }
            set
            {
                CalloutVector = value - EndPoint;
            }
        }

        /// <inheritdoc />
        public override string DigitalText
        {
            get
            {
                // The value shown is the CalloutVector length, not the start-to-end distance. For
                // example, a vector of (30, 40) gives the prefix, a space, and 50 passed through
                // ConvertToDrawingUnit.
                return TextPrefix + " " + String.Format("{0:0.##}", ConvertToDrawingUnit(CalloutVector.Length));
            }
        }

        /// <inheritdoc />
        public override Vector2D TextPosition { get; set; }

        /// <inheritdoc />
        public override Vector2D TextPivot => textPivot;

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public override Rectangle2D GetBoundingBox()
        {
            // Only the start and end points bound the box; the callout and text are left out.
            return new Rectangle2D(StartPoint, EndPoint - StartPoint).GetPositiveRectangle();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Gets a point on the line from start to end at the specified distance from the start.
        /// </summary>
        /// <param name="p">A distance from the start point.</param>
        protected Vector2D GetPoint(double p)
        {
            // The start-to-end vector is rescaled to length p. DrawContent returns before calling
            // this when the two points coincide.
            return StartPoint + (EndPoint - StartPoint).GetReScaleVector(p);
        }

        /// <summary>
        /// Draws the dimension text near the specified point on the side given by the sign.
        /// </summary>
        protected void DrawText(IDrawingContext context, Vector2D point, int sign)
        {
            // Sign −1 puts the text TextCalloutSize to the left of the point with a leader line, 1
            // does the same to the right, and 0 centres it on the point with no leader. Callers
            // pass Math.Sign results, so one of the three cases always runs.
            switch (sign)
            {
                case -1:
                    TextPosition = point + new Vector2D(-TextCalloutSize, 0);
                    textPivot = new Vector2D( 1, 0.5);
                    this.DrawLine(context, point, TextPosition);
                    context.DrawText(ActualText, TextPosition, TextAlign.Left, textPivot, this.GetFont(),
                        TextFill, TextBackground);
                    break;
                case 0:
                    TextPosition = point;
                    textPivot = new Vector2D(0.5, 0.5);
                    context.DrawCentralText(ActualText, 0, TextPosition, TextAlign.Right, this.GetFont(),
                        TextFill, TextBackground, null);
                    break;
                case 1:
                    TextPosition = point + new Vector2D(TextCalloutSize, 0);
                    textPivot = new Vector2D( 0, 0.5);
                    this.DrawLine(context, point, TextPosition);
                    context.DrawText(ActualText, TextPosition, TextAlign.Right, textPivot, this.GetFont(),
                        TextFill, TextBackground);
                    break;
            }
        }

        /// <inheritdoc />
        protected override void DrawContent(IDrawingContext context)
        {
            // d is the radius and l the distance from StartPoint to the centre.
            double d = CalloutVector.Length;
            double l = (EndPoint - StartPoint).Length;
            if (l < 1e-9)
            {
                return;
            }

            // The centre cross has arms of CrossSideLength on each side of EndPoint.
            this.DrawLine(context, EndPoint + new Vector2D(-CrossSideLength, 0), EndPoint + new Vector2D(CrossSideLength, 0));
            this.DrawLine(context, EndPoint + new Vector2D(0, -CrossSideLength), EndPoint + new Vector2D(0, CrossSideLength));

            switch (Kind)
            {
                case FloorPlanRadiusDimensionKind.ArcRadius:
                    // GetPoint(l + d) lies past the centre by d, on the far side of the circle.
                    // Example: StartPoint (100, 0), EndPoint (0, 0), d = 30 gives l = 100, so the
                    // arrow ends at (−30, 0).
                    DrawArrow(context, StartPoint, GetPoint(l + d), false);
                    // The x difference is rounded, so a StartPoint within half a unit of the
                    // centre's x gives sign 0 and centred text.
                    DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    break;

                case FloorPlanRadiusDimensionKind.RadiusOutside:
                    // When StartPoint is beyond the radius, the arrow stops at GetPoint(l − d). In
                    // the example that is (30, 0), 30 short of the centre.
                    if (l > d)
                    {
                        //Radial arrow
                        DrawArrow(context, StartPoint, GetPoint(l - d), false);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    }
                    else
                    {
                        // Callout arrow
                        DrawArrow(context, EndPoint, GetPoint(l - d), false);
                        // When StartPoint is inside the radius, the arrow runs from the centre
                        // instead, and the text is centred on StartPoint.
                        DrawText(context, StartPoint, 0);
                    }
                    break;

                case FloorPlanRadiusDimensionKind.Radius:
                    // Same split as RadiusOutside, but the outside case also draws the full line
                    // from StartPoint to the centre before the arrow from the centre.
                    if (l > d)
                    {
                        //Radial arrow
                        this.DrawLine(context, StartPoint, EndPoint);
                        DrawArrow(context, EndPoint, GetPoint(l - d), true);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X - EndPoint.X)));
                    }
                    else
                    {
                        // Callout arrow
                        DrawArrow(context, EndPoint, GetPoint(l-d), false);
                        DrawText(context, StartPoint, 0);
                    }
                    break;

                case FloorPlanRadiusDimensionKind.Diameter:
                    //Double-sided callout arrow
                    if (l > d)
                    {
                        // When StartPoint is outside, one arrow reaches the far crossing and a
                        // second runs from the centre to the near crossing.
                        DrawArrow(context, StartPoint, GetPoint(l+d), false);
                        DrawArrow(context, EndPoint, GetPoint(l-d), true);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X-EndPoint.X)));
                    }
                    else
                    {
                        // When StartPoint is inside, arrows run both ways between the two
                        // crossings, and the text is centred on the centre.
                        DrawArrow(context, GetPoint(l-d), GetPoint(l+d), false);
                        DrawArrow(context, GetPoint(l+d), GetPoint(l-d), true);
                        DrawText(context, EndPoint, 0);
                    }
                    break;

                case FloorPlanRadiusDimensionKind.DiameterOutside:
                    if (l > d)
                    {
                        // The outside case draws one arrow from StartPoint to the near crossing.
                        // The inside case matches Diameter.
                        DrawArrow(context, StartPoint, GetPoint(l-d), false);
                        DrawText(context, StartPoint, Math.Sign(Math.Round(StartPoint.X-EndPoint.X)));
                    }
                    else
                    {
                        DrawArrow(context, GetPoint(l-d), GetPoint(l+d), false);
                        DrawArrow(context, GetPoint(l+d), GetPoint(l-d), true);
                        DrawText(context, EndPoint, 0);
                    }
                    break;
            }
        }
        #endregion

        #region Synchronization

        /// <summary>
        /// A port that corresponds to a radius dimension callout.
        /// </summary>
        public ConnectionPort CalloutPort
        {
            get
            {
                // Looked up lazily by name because the port exists only after RegisterPorts has
                // added it.
                if (calloutPort == null)
                {
                    calloutPort = Ports[calloutPortName];
                }
                return calloutPort;
            }
        }

        /// <inheritdoc />
        protected override void RegisterPorts()
        {
            // The base ports are registered first; the callout port is added after them.
            base.RegisterPorts();
            RegisterPort(
                new PointPort(
                    this,
                    calloutPortName,
                    () => CalloutPoint,
                    () => 0.0,
                    OnUpdateCalloutPort,
                    ConnectionPortType.Point,
                    false));
        }

        private void OnUpdateCalloutPort(Connector c)
        {
            Vector2D newPoint = c.GetMasterPoint();
            // The write and OnUpdatePort are skipped when the connector point differs from
            // CalloutPoint by 1e-9 or less, so an unchanged position causes no further update.
            if ((newPoint - CalloutPoint).Length > 1e-9)
            {
                CalloutPoint = newPoint;
                OnUpdatePort();
            }
        }

        #endregion
        /// <summary>
        /// A vector from <see cref="FloorPlanDimensionBase.EndPoint"/> to a callout for the dimension text.
        /// </summary>
        public static readonly AutomatedPropertyKey CalloutVectorPropertyKey = new AutomatedPropertyKey(new Vector2D(10, 10));

        /// <summary>
        /// A property key for the <see cref="Kind"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// A property key for the <see cref="TextPrefix"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey TextPrefixPropertyKey = new AutomatedPropertyKey();
    }
}
