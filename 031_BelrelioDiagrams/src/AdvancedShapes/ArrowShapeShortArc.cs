/*
 * Draws a curved arrow: an arc rises from the bottom-left corner into a shaft whose head points
 * right. The head's size comes from a stored ArrowCap fraction. RelativeArrowCap clamps that value
 * into x 0..1, y 0..0.25 on both read and write, and AbsoluteArrowCap converts it to and from the
 * shape's pixel size. RegisterPorts replaces the base ports with a bottom-left port and a right
 * port at the tip.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.ArrowShapeShortArc")]
    public class ArrowShapeShortArc : TextBlockBase
    {
        public static readonly AutomatedPropertyKey ArrowCapPropertyKey = 
            new AutomatedPropertyKey(new Vector2D(0.6, 0.1));


        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Vector2D ArrowCap
        {
            get { return (Vector2D)GetValue(ArrowCapPropertyKey); }
            set { SetValue(ArrowCapPropertyKey, value); }
        }

        public Vector2D RelativeArrowCap
        {
            // Capping y at 0.25 keeps height*4 within 1, so the head stays inside the shape; the
            // default (0.6,0.1) gives a head from y 0 to 0.4 with its tip at (1,0.2).
            get { return new Rectangle2D(Vector2D.Empty, new Vector2D(1, 0.25)).Clamp(ArrowCap); }
            set { ArrowCap = new Rectangle2D(Vector2D.Empty, new Vector2D(1, 0.25)).Clamp(value); }
        }

        public Vector2D AbsoluteArrowCap
        {
            get { return Size.MultiplyComponents(RelativeArrowCap); }
            set
            {
                // A near-zero area would make DivideComponents divide by zero, so the assignment
                // is ignored and the stored cap stays as it was.
                if (Size.X*Size.Y < 1e-9) return;
                RelativeArrowCap = value.DivideComponents(Size);
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            var width = RelativeArrowCap.X;
            var height = RelativeArrowCap.Y;
            
            var geom = new DrawingPathGeometry(Size.MultiplyComponents(0, 1), true, true);
            // With the default cap this curves via control point (0,0.1) to (0.6,0.1), the shaft's
            // upper edge where the head begins.
            geom.AddQuadraticBezier(Size.MultiplyComponents(0, height), Size.MultiplyComponents(width, height));
            // Head outline: up to (0.6,0), out to the tip (1,0.2), down to (0.6,0.4), then back in
            // to the shaft's lower edge at (0.6,0.3).
            geom.AddPolyLine(Size.MultiplyComponents(width, 0),
                             Size.MultiplyComponents(1, height*2),
                             Size.MultiplyComponents(width, height*4),
                             Size.MultiplyComponents(width, height * 3));
                             

            // The inner arc returns to the start through control point (0.3,0.3), so the shaft is
            // height*2 thick at the head.
            geom.AddQuadraticBezier(Size.MultiplyComponents(width/2, height*3), Size.MultiplyComponents(0, 1));

            this.DrawGeometry(context,geom);
        }

        protected override void RegisterPorts()
        {
 	        base.RegisterPorts();
            Ports.Clear();
            RegisterPort(bottomPortName, 
                () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
            // The port's y follows the tip at twice the cap height, so it moves when ArrowCap
            // changes.
            RegisterPort(rightPortName, 
                () => Size.MultiplyComponents(new Vector2D(1, (RelativeArrowCap.Y * 2))), 
                0);
        }
    }
}
