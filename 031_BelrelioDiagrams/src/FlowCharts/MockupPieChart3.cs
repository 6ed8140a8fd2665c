/*
 * Adds a third slice at Angle3. GetAngleOrientation of unit vectors at the three angles gives
 * their cyclic order; when it is 1 the slices run 1 to 2 to 3, otherwise 1 to 3 to 2, so
 * consecutive DrawArc spans meet without overlap. Fill always starts at Angle1, followed by
 * BackFill1 and ForeFill1.
 */
using System;
using static System.Math;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
    [StoredClass("Mockup.PieChart3")]
    public class MockupPieChart3 : MockupPieChart2 {
        public MockupPieChart3() : base() {
            TextPlacement = Drawing.TextPlacement.Middle;
        }

        [AutomatedProperty(DefaultValue = 3 * PI / 2, IsNotNull = true)]
        [UpdatesVisuals]
        public double Angle3 {
            get { return (double)GetValue(Angle3PropertyKey); }
            set { SetValue(Angle3PropertyKey, value); }
        }

        protected override void DrawContent(IDrawingContext context) {
            int sign = GeometryUtilities.GetAngleOrientation(
                Vector2D.FromPolar(1, Angle1),
                Vector2D.FromPolar(1, Angle2),
                Vector2D.FromPolar(1, Angle3));
            if (sign == 1) {
		        DrawArc(context, Angle1, Angle2, Fill);
                DrawArc(context, Angle2, Angle3, BackFill1);
                DrawArc(context, Angle3, Angle1, ForeFill1);
            } else {
                DrawArc(context, Angle1, Angle3, Fill);
                DrawArc(context, Angle3, Angle2, BackFill1);
                DrawArc(context, Angle2, Angle1, ForeFill1);
            }
            this.DrawText(context);

        }

        public static readonly AutomatedPropertyKey Angle3PropertyKey = new AutomatedPropertyKey();
    }
}
