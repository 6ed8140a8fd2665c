/*
 * Base for schematic symbols. Every coordinate a symbol gives is in abstract grid units: P
 * multiplies it by SizeStep, turns it by Rotation in degrees, and adds Position. Draw opens an
 * opacity layer, lets the subclass draw the symbol through DrawElement (through a sketch wrapper
 * when IsSketch is set), draws the optional label on top, and closes the layer. Subclasses state
 * their footprint through ElementSize, which also drives the logical and bounding boxes, and they
 * attach ports with RegisterPort. Ports then follow every later change of position and rotation.
 * The remaining state is a set of stored, styled text and fill properties, held in property keys.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class CircuitElementBase: VisualElement, ISupportText, ISupportTextFill, ISupportTextBackground, IEditableTextWithFormat, ISupportRotation, ISupportFill
    {
        #region Public interface

        #region Properties

        /// <summary>
        /// Length of one grid unit in document units. Every P and PS point, the arrow heads and the
        /// plus and minus arms are scaled by it. It defaults to 1 mm converted to the default unit.
        /// </summary>
        [UpdatesVisuals, UpdateConnections, AutomatedProperty(IsNotNull = true)]
        public double SizeStep
        {
            get { return (GetValue(SizeStepPropertyKey)); }
            set { SetValue(SizeStepPropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true), UpdateConnections, UpdatesVisuals]
        public Vector2D Position
        {
            get { return (GetValue(PositionPropertyKey)); }
            set { SetValue(PositionPropertyKey, value); }
        }

        [AutomatedProperty, UpdatesVisuals, Styled(typeof(ISupportFill))]
        public FillPattern Fill
        {
            get { return (GetValue(FillPropertyKey)); }
            set { SetValue(FillPropertyKey, value); }
        }

        /// <summary>
        /// Rotation is in degrees. It is converted to radians only inside P, so stored values such
        /// as 90 or 180 stay readable.
        /// </summary>
        [UpdateConnections, UpdatesVisuals, AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        public double Rotation
        {
            get { return (GetValue(RotationPropertyKey)); }
            set { SetValue(RotationPropertyKey, value); }
        }

        [UpdatesVisuals, AutomatedProperty(DefaultValue = "Arial", IsNotNull = true), Styled(typeof(ISupportText))]
        public string FontFamily
        {
            get { return (GetValue(FontFamilyPropertyKey)); }
            set { SetValue(FontFamilyPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = 20.0, IsNotNull = true), UpdatesVisuals, Styled(typeof(ISupportText))]
        public double FontSize
        {
            get { return (GetValue(FontSizePropertyKey)); }
            set { SetValue(FontSizePropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals, Styled(typeof(ISupportText))]
        public bool IsItalic
        {
            get { return (GetValue(IsItalicPropertyKey)); }
            set { SetValue(IsItalicPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals, Styled(typeof(ISupportText))]
        public bool IsBold
        {
            get { return (GetValue(IsBoldPropertyKey)); }
            set { SetValue(IsBoldPropertyKey, value); }
        }

        [AutomatedProperty, UpdatesVisuals, Styled(typeof(ISupportTextFill))]
        public FillPattern TextFill
        {
            get { return (GetValue(TextFillPropertyKey)); }
            set { SetValue(TextFillPropertyKey, value); }
        }

        /// <summary>
        /// The outline name is computed from Text, so UpdatesProperty("OutlineName") makes a text
        /// change refresh that name as well.
        /// </summary>
        [AutomatedProperty(DefaultValue = "", IsNotNull = true), UpdatesProperty("OutlineName"), UpdatesVisuals]
        public string Text
        {
            get { return (GetValue(TextPropertyKey)); }
            set { SetValue(TextPropertyKey, value); }
        }

        /// <summary>
        /// Value of the text format 
        /// </summary>
        [UpdatesVisuals, AutomatedProperty]
        public TextFormat TextFormat
        {
            get { return (GetValue(TextFormatPropertyKey)); }
            set { SetValue(TextFormatPropertyKey, value); }
        }

        /// <summary>
        /// Offset of the label centre from Position, in document units. It is not scaled by
        /// SizeStep and not rotated.
        /// </summary>
        [AutomatedProperty(IsNotNull = true), UpdatesVisuals]
        public Vector2D TextDisplacement
        {
            get { return (GetValue(TextDisplacementPropertyKey)); }
            set { SetValue(TextDisplacementPropertyKey, value); }
        }

        [AutomatedProperty, Styled(typeof(ISupportTextBackground)), UpdatesVisuals]
        public FillPattern TextBackground
        {
            get { return (GetValue(TextBackgroundPropertyKey)); }
            set { SetValue(TextBackgroundPropertyKey, value); }
        }

        [UpdatesVisuals, AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool FlipElement
        {
            get { return (GetValue(FlipElementPropertyKey)); }
            set { SetValue(FlipElementPropertyKey, value); }
        }

        public override string OutlineName
        {
            // Derived from Text on every read, so it needs no storage of its own.
            get { return TextBlockBase.GetTextOutlineName(this, Text); }
        }

        #endregion

        /// <summary>
        /// Maps a point in element grid units to document coordinates. It scales by SizeStep,
        /// rotates about the element centre and then translates. For example, with Position (100,
        /// 50), SizeStep 2 and Rotation 180, the point (5, 0) becomes (10, 0), then (-10, 0), and
        /// ends at (90, 50).
        /// </summary>
        protected Vector2D P(double x, double y)
        {
            return P(new Vector2D(x, y));
        }

        protected Vector2D P(Vector2D relativePoint)
        {
            return Position + (relativePoint * SizeStep).Rotate(GeometryUtilities.ConvertToRadians(Rotation));
        }

        /// <summary>
        /// Like P, but it skips the rotation. Marks drawn with it stay at the same screen offset
        /// from Position whatever the Rotation is.
        /// </summary>
        protected Vector2D PS(double x, double y)
        {
            return PS(new Vector2D(x, y));
        }

        protected Vector2D PS(Vector2D relativePoint)
        {
            return Position + (relativePoint * SizeStep);
        }
        
        #endregion

        #region Constructor

        protected CircuitElementBase()
        {

        }

        #endregion

        /// <summary>
        /// Footprint of the symbol in grid units, centred on Position. The bounds and several port
        /// positions are derived from it.
        /// </summary>
        protected abstract Vector2D ElementSize { get; }

        public LogicalBounds GetLogicalBounds()
        {
            // The corner is P(-size/2), so it is already scaled and rotated. The size is scaled,
            // and Rotation is passed along so the box turns with the symbol. For example, a 10 by
            // 8 footprint at SizeStep 1 and Rotation 0 gives corner Position - (5, 4) and size
            // (10, 8).
            return new LogicalBounds(P(-ElementSize/2), ElementSize * SizeStep, Rotation);
        }

        public override Rectangle2D GetBoundingBox()
        {
            // The axis-aligned box is taken from the rotated logical bounds, so a rotated symbol
            // gets a larger enclosing rectangle.
            return GetLogicalBounds().GetBoundingBox();
        }

        protected void RegisterPort(string id, Vector2D relativePosition, double rotation)
        {
            // Position and direction are captured as lambdas rather than values, so the port is
            // recomputed each time it is read. That keeps connections attached after moves,
            // resizes or rotations. The direction is the element Rotation plus the port's own
            // angle in degrees.
            RegisterPort(new PointPort(this, id, () => P(relativePosition), () => Rotation + rotation));
        }

        /// <summary>
        /// The head is a filled triangle whose apex is at end, with its two back corners lenght ×
        /// SizeStep behind the tip at ±angle. The shaft stops 0.7 × lenght × SizeStep short of the
        /// tip, so it ends inside the head. For example, lenght 3 at SizeStep 1 ends the shaft 2.1
        /// units before the tip.
        /// </summary>
        protected void DrawArrow(IDrawingContext context, Vector2D start, Vector2D end, Pen pen, double lenght = 3, double angle = Math.PI / 10)
        {
            var lineAngle = (end - start).Angle;

            context.DrawLine(start, end - Vector2D.FromPolar(SizeStep * lenght * 0.7, lineAngle), pen);

            // The head is filled with the pen's stroke pattern and has no outline pen.
            context.DrawPolygon(new [] 
            { 
                end,
                end - Vector2D.FromPolar(SizeStep * lenght, lineAngle + angle), 
                end - Vector2D.FromPolar(SizeStep * lenght, lineAngle - angle)
            }, pen.Stroke, null);
        }

        /// <summary>
        /// Draws two parallel arrows, each shifted by width to one side of the start-to-end line.
        /// The arrows use a 2 unit head at π/8.
        /// </summary>
        protected void DrawDArrow(IDrawingContext context, Vector2D start, Vector2D end, double width, Pen pen)
        {
            var lineAngle = (end - start).Angle;
            var normal = Vector2D.FromPolar(width, lineAngle + Math.PI / 2);
            var normal2 = Vector2D.FromPolar(width, lineAngle - Math.PI / 2);
            DrawArrow(context, start + normal, end + normal, pen, 2, Math.PI / 8);
            DrawArrow(context, start + normal2, end + normal2, pen, 2, Math.PI / 8);
        }

        protected void DrawEnvelope(IDrawingContext context, double radius, Pen pen, FillPattern fill)
        {
            // A circle of radius × SizeStep centred on Position. Being a circle, it needs no
            // rotation.
            context.DrawEllipse(Position - new Vector2D(radius, radius) * SizeStep, 
                                new Vector2D(radius * 2, radius * 2) * SizeStep, fill, pen);
        }


        /// <summary>
        /// The path starts 2r left of center and draws a clockwise semicircle to center, then a
        /// counterclockwise semicircle to center + 2r. The result is an S shape 4r wide. The radius
        /// is used as given, without SizeStep.
        /// </summary>
        protected void DrawS(IDrawingContext context, Vector2D center, double radius, Pen pen)
        {
            var geom = new DrawingPathGeometry(center - new Vector2D(radius * 2, 0), false);
            geom.AddArc(new Vector2D(radius, radius), 0, true, DrawingSweepDirection.Clockwise, center);
            geom.AddArc(new Vector2D(radius, radius), 0, true, DrawingSweepDirection.Counterclockwise, center + new Vector2D(radius*2,0));
            context.DrawGeometry(geom, null, pen);
        }

        protected abstract void DrawElement(IDrawingContext context, Pen pen);

        protected void DrawSmallCircle(IDrawingContext context, Pen pen, FillPattern fill)
        {
            // Short leads from x = ±5 to the circle edge at ±4, which meet the ports the linear
            // base places at ±5 for a 10 wide footprint.
            context.DrawLine(P(-5, 0), P(-4,0), pen);
            context.DrawLine(P(5, 0), P(4,0), pen);
            DrawEnvelope(context, 4, pen, fill);
        }

        protected void DrawPlus(IDrawingContext context, Vector2D point, Pen pen)
        {
            // Each arm is SizeStep long on either side of point, along the screen axes, so the
            // mark does not rotate.
            var r = SizeStep;
            context.DrawLine(point - new Vector2D(r, 0), point + new Vector2D(r, 0), pen);
            context.DrawLine(point - new Vector2D(0, r), point + new Vector2D(0, r), pen);
        }

        protected void DrawMinus(IDrawingContext context, Vector2D point, Pen pen)
        {
            var r = SizeStep;
            context.DrawLine(point - new Vector2D(r, 0), point + new Vector2D(r, 0), pen);
        }


        /// <summary>
        /// Default of one millimetre expressed in the default measure unit.
        /// </summary>
        public static readonly AutomatedPropertyKey SizeStepPropertyKey = new AutomatedPropertyKey(
            MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit, 1.0));

        public static readonly AutomatedPropertyKey PositionPropertyKey = new AutomatedPropertyKey(Vector2D.Empty);
        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey RotationPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey FontFamilyPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey FontSizePropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey IsItalicPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey IsBoldPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey TextFillPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey TextPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey TextFormatPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey TextDisplacementPropertyKey = new AutomatedPropertyKey(default(Vector2D));
        public static readonly AutomatedPropertyKey TextBackgroundPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey FlipElementPropertyKey = new AutomatedPropertyKey();
        #region Overrides of VisualElement

        public override void Draw(IDrawingContext context)
        {
            // Everything drawn before EndOpacityLayer, symbol and label alike, shares one opacity
            // and shadow. The start and end calls must stay paired.
            context.StartOpacityLayer(Opacity, GetShadow());

            var pen = this.GetPen();
            if (IsSketch)
            {
                // In sketch mode the same DrawElement code runs against a wrapping context, so
                // subclasses need no separate sketch drawing.
                DrawElement(new SketchDrawingContext(context), pen);
            }
            else
            {
                DrawElement(context, pen);
            }
            
            // The text is drawn after the symbol, so it appears on top. It goes to the plain
            // context, outside the sketch wrapper.
            DrawText(context);

            context.EndOpacityLayer();
        }

        private void DrawText(IDrawingContext context)
        {
            // An empty or whitespace-only label draws nothing.
            if (!string.IsNullOrWhiteSpace(Text))
            {
                // The label is placed at Position plus the displacement, not through P, so it
                // neither scales nor rotates with the symbol.
                var pos = Position + TextDisplacement;

                context.DrawText(Text, pos, new Vector2D(0.5, 0.5), this.GetFont(), TextFill, TextBackground, TextFormat);
            }
        }

        /// <summary>
        /// Left empty because the Draw override above performs all the drawing.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
        }

        #endregion
    }
}
