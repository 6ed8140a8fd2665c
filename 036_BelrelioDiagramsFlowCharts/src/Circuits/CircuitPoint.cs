/*
 * A junction dot on a 4 by 4 footprint, drawn hollow or solid according to IsFilled. It offers
 * four point ports on the dot's rim and a rectangular figure port over its logical bounds.
 * FigurePort finds that figure port among the registered ports.
 */
using System;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.CircuitPoint")]
    public class CircuitPoint : CircuitElementBase
    {        
        #region Constructor

        public CircuitPoint() : base()
        {
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Storage key behind IsFilled.
        /// </summary>
        public static readonly AutomatedPropertyKey IsFilledPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
        public bool IsFilled
        {
            get { return (GetValue(IsFilledPropertyKey)); }
            set { SetValue(IsFilledPropertyKey, value); }
        }

        #endregion

        #region Protected properties

        protected const string leftPortName = "left";
        protected const string rightPortName = "right";
        protected const string topPortName = "top";
        protected const string bottomPortName = "bottom";
        protected const string figurePortName = "figure";

        protected override Vector2D ElementSize
        {
            get
            {
                return new Vector2D(4,4);
            }
        }

        protected ConnectionPort CreateFigurePort()
        {
            // The bounds are supplied as a lambda, so the figure port follows later moves and
            // rotations.
            return new RectangleFigurePort(this, figurePortName, () => GetLogicalBounds());
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // ElementSize.X/4 is 1 unit, which equals the drawn dot radius, so these ports sit on
            // the rim. The top and bottom ports also use X, which works because the footprint is
            // square. The directions are 180, 0, 270 and 90 degrees.
            RegisterPort(leftPortName, new Vector2D(-ElementSize.X/4, 0), 180);
            RegisterPort(rightPortName, new Vector2D(ElementSize.X/4, 0), 0);
            RegisterPort(topPortName, new Vector2D(0, -ElementSize.X/4), 270);
            RegisterPort(bottomPortName, new Vector2D(0, ElementSize.X/4), 90);
            RegisterPort(CreateFigurePort());
        }

        public ConnectionPort FigurePort
        {
            get {
                // Lookup by name comes first. If the figure port is absent, the first registered
                // port is returned, and null is returned when there are no ports at all.
                if (Ports.Contains(figurePortName))
                {
                    return Ports[figurePortName];
                }
                if (Ports.Count > 0)
                {
                    return Ports.First();
                }
                return null;
            }   
        }

        #endregion

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
            // For the 4 by 4 footprint the radius is (SizeStep, SizeStep). The ellipse box starts
            // at Position minus that vector and is twice as large. A filled dot uses the stroke
            // pattern, and a hollow dot is transparent inside.
            var radius = ElementSize * SizeStep / 4;
            context.DrawEllipse(Position - radius, radius * 2, IsFilled? Stroke: FillPattern.Transparent, pen);
        }
    }
}
