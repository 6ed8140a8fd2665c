/*
 * Draws a fat arrow pointing right as a single path. The path starts at the origin and curves up
 * to a control point. A polyline then forms the arrow cap, running out to the middle of the right
 * edge and back. A mirrored curve ends the path at the bottom-left corner. ControlPoint is stored
 * relative to Size and is kept in the upper half of the box, so the lower half is a reflection of
 * it. The base class registers ports, and this class then removes the top and bottom ones.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.ArrowShapeFat")]
    public class ArrowShapeFat : TextBlockBase
    {
        public static readonly AutomatedPropertyKey ControlPointPropertyKey = new AutomatedPropertyKey(new Vector2D(.6, .4));

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Vector2D ControlPoint
        {
            get { return (Vector2D) GetValue(ControlPointPropertyKey); }
            set { SetValue(ControlPointPropertyKey, value); }
        }

        public Vector2D AbsoluteControlPoint
        {
            // Clamps the relative point into x 0..1 and y 0..0.5, then scales it by Size. For
            // example, the default (.6, .4) with Size (200, 100) gives (120, 40).
            get { return new Rectangle2D(Vector2D.Empty, new Vector2D(1, .5)).Clamp(ControlPoint).MultiplyComponents(Size); }
            set
            {
                // Returns without storing anything when Square is below 1e-9, so the division by
                // Size below never runs in that case.
                if (Square < 1e-9) return;
                ControlPoint = new Rectangle2D(Vector2D.Empty, new Vector2D(1, .5)).Clamp(value.DivideComponents(Size));
            }
        }

        public static readonly AutomatedPropertyKey ArrowCapSizePropertyKey = new AutomatedPropertyKey(.5);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public double ArrowCapSize
        {
            get { return (double) GetValue(ArrowCapSizePropertyKey); }
            set { SetValue(ArrowCapSizePropertyKey, value); }
        }

        public double RelativeArrowCapSize
        {
            // DrawContent reads ArrowCapSize directly, so this clamped view only affects callers
            // that use it.
            get { return MathUtilities.Clamp(ArrowCapSize, 0, 1); }
            set { ArrowCapSize = MathUtilities.Clamp(value, 0, 1); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            var geometry = new DrawingPathGeometry(Vector2D.Empty, true, true);
            var ctp = AbsoluteControlPoint;
            // ctp1 sits halfway to the control point horizontally, at the same height, and serves
            // as the curve's bend point. acs is the cap's shoulder, at the control point's X with
            // its Y scaled by ArrowCapSize. With ctp (120, 40) and a cap size of .5, acs is (120,
            // 20).
            var ctp1 = new Vector2D(ctp.X/2, ctp.Y);
            var acs = new Vector2D(ctp.X, ctp.Y*ArrowCapSize);
            
            geometry.AddQuadraticBezier(ctp1, ctp);
            var centerRight = Size.MultiplyComponents(1, .5);
            // Each lower point mirrors its upper twin using y -> Size.Y - y. With Size.Y 100,
            // downRight is (120, 60) and downRightS is (120, 80).
            var downRight = new Vector2D(ctp.X, Size.Y - ctp.Y);
            var downRight1=new Vector2D(ctp1.X, Size.Y - ctp1.Y);
            var downRightS = new Vector2D(acs.X, Size.Y - acs.Y);

            // Goes from the control point to the shoulder, out to the tip at mid-right, back to
            // the lower shoulder, then to the mirrored control point.
            geometry.AddPolyLine(new[]{acs,centerRight,downRightS,downRight});
            // The lower curve bends through the mirrored ctp1 and finishes at (0, Size.Y).
            geometry.AddQuadraticBezier(downRight1, Size.MultiplyComponents(0,1));
            this.DrawGeometry(context, geometry);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            Ports.Remove(topPortName);
            Ports.Remove(bottomPortName);
        }
    }
}
