/*
 * Draws a pie of two slices split at Angle1 and Angle2, in radians: Fill from Angle1 to Angle2 and
 * BackFill1 from Angle2 back round to Angle1. DrawArc builds each slice as a wedge from the
 * center, with radius half the shorter side.
 */
using System;
using Belrelio.Drawing;
using static System.Math;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
    /// <summary>
    /// 2D Pie chart use <see cref="Angle1"/>, <see cref="Angle2"/>.
    /// <see cref="MockupPieChart3"/> use <see cref="Angle3"/>.
    /// </summary>
    [StoredClass("Mockup.PieChart2")]
    public class MockupPieChart2 : MockupBase {
        public MockupPieChart2() : base() {
            TextPlacement = Drawing.TextPlacement.Middle;
        }

        [AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        [UpdatesVisuals]
        public double Angle1 {
            get { return (double)GetValue(Angle1PropertyKey); }
            set { SetValue(Angle1PropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = 3 * PI / 4, IsNotNull = true)]
        [UpdatesVisuals]
        public double Angle2 {
            get { return (double)GetValue(Angle2PropertyKey); }
            set { SetValue(Angle2PropertyKey, value); }
        }

        protected override void DrawContent(IDrawingContext context) {
            DrawArc(context, Angle1, Angle2, Fill);
            DrawArc(context, Angle2, Angle1, BackFill1);
            this.DrawText(context);
        }

        protected void DrawArc(IDrawingContext context, double fromAngle, double toAngle, FillPattern fill) {
            double radius = Min(Size.X, Size.Y) / 2;
            var geometry = new DrawingPathGeometry(Size / 2, true, true);
            var direction = DrawingSweepDirection.CounterClockwise;
            double to = toAngle;
            // Wraps the end past the start by one full turn so the span is measured from fromAngle
            // to toAngle in increasing angle; isLarge picks the long arc when that span is over π.
            if (toAngle < fromAngle) {
                to += Math.Tau;
            }
            bool isLarge = to - fromAngle > Math.PI;
            // When the start is above the end, the endpoints are swapped and the sweep reversed,
            // which traces the same wedge from its other end. Example: from 3π/4 to 0 gives span
            // 5π/4, a large arc, then drawn from 0 to 3π/4 clockwise.
            if (fromAngle > toAngle) {
                double tmp = fromAngle;
                fromAngle = toAngle;
                toAngle = tmp;
                direction = DrawingSweepDirection.Clockwise;
            }
            geometry.AddLine((Size / 2) + Vector2D.FromPolar(radius, fromAngle));
            geometry.AddArc(new Vector2D(radius, radius), 0, isLarge, direction, (Size / 2) + Vector2D.FromPolar(radius, toAngle));
            this.DrawGeometry(context, geometry, fill);
        }

        public static readonly AutomatedPropertyKey Angle1PropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey Angle2PropertyKey = new AutomatedPropertyKey();
    }
}
