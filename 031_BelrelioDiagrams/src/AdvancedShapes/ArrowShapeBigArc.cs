/*
 * Draws a thick three-quarter ring arrow inside the centred square whose half-side is Radius.
 * BuildCap turns an angle and two radius fractions into the five points of an arrowhead across the
 * band. DrawContent joins an outer arc, one arrowhead, an inner arc and, when DoubleSided is set,
 * a second arrowhead into one path. The shape drops the top connection port.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.ArrowShapeBigArc")]
    public class ArrowShapeBigArc : SquareTextBlockBase
    {
        /// <summary>
        /// Backs DoubleSided, which defaults to false; a change redraws the shape.
        /// </summary>
        public static readonly AutomatedPropertyKey DoubleSidedPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool DoubleSided
        {
            get
            {
                return (bool)GetValue(DoubleSidedPropertyKey);
            }
            set
            {
                SetValue(DoubleSidedPropertyKey, value);
            }
        }

        /// <summary>
        /// Returns the point at radius Radius·rk from the centre, turned by angle degrees. For
        /// example, with Radius 50 and rk 0.7, the point lies 35 units from Size/2.
        /// </summary>
        private Vector2D GetPoint(double rk, double angle)
        {
            return Size / 2 + new Vector2D(Radius * rk, 0).Rotate(GeometryUtilities.ConvertToRadians(angle));
        }

        /// <summary>
        /// Returns p1, pdelta, p4, p3, p2. With rk1 1 and rk2 0.7, p1 is at 1·R and p2 at 0.7·R.
        /// pdelta lies one band width beyond p1, at 1.3·R, and p3 lies one band width beyond p2, at
        /// 0.4·R. The tip p4 is offset sideways from the midpoint by 1.3 times the band width.
        /// </summary>
        private Vector2D[] BuildCap(double angle, double rk1, double rk2)
        {
            Vector2D p1 = GetPoint(rk1, angle);
            Vector2D p2 = GetPoint(rk2, angle);
            Vector2D pdelta = p1 + (p1 - p2);
            Vector2D p3 = p2 + (p2 - p1);
            Vector2D pm = (p1 + p2) / 2;
            Vector2D barb = (p2 - p1).Rotate(-Math.PI / 2) * 1.3;
            Vector2D p4 = pm + barb;
            return new Vector2D[] { p1, pdelta, p4, p3, p2 };
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // cap1 is ordered outer to inner and cap2 inner to outer, so each arrowhead's points
            // run in the direction the path travels.
            Vector2D[] cap1 = BuildCap(-135, 1, 0.7);
            Vector2D[] cap2 = BuildCap(-45, 0.7, 1);
            DrawingPathGeometry pathGeometry = new DrawingPathGeometry(cap2[4], true, true);
            // The outer arc runs clockwise at full Radius from the -45° outer point to the -135°
            // outer point.
            pathGeometry.AddArc(new Vector2D(Radius, Radius), 270, true, DrawingSweepDirection.Clockwise, cap1[0]);
            pathGeometry.AddArc(new Vector2D(Radius, Radius), 0, true, DrawingSweepDirection.Clockwise, cap1[0]);
            pathGeometry.AddPolyLine(new Vector2D[] { cap1[1], cap1[2], cap1[3], cap1[4] });
            // The inner arc at 0.7·Radius runs back counterclockwise to the -45° inner point.
            pathGeometry.AddArc(new Vector2D(Radius, Radius) * 0.7, 270, true, DrawingSweepDirection.Counterclockwise, cap2[0]);
            pathGeometry.AddArc(new Vector2D(Radius, Radius) * 0.7, 0, true, DrawingSweepDirection.Counterclockwise, cap2[0]);
            // Without this polyline, the -45° end has no arrowhead.
            if (DoubleSided)
            {
                pathGeometry.AddPolyLine(new Vector2D[] { cap2[1], cap2[2], cap2[3] });
            }
            this.DrawGeometry(context, pathGeometry);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Removes the top port registered by the base class.
            Ports.Remove(topPortName);
        }
    }
}
