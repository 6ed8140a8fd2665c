/*
 * Draws a toggle switch mock-up: a rounded track over the full width, a section filled over the
 * left part when IsActive is true and over the right part otherwise, and a label inset by
 * TextMargins. Every shape comes from DrawPrimitive, which joins two vertical edges with quadratic
 * curves at each end. Without its own text the label shows localized On or Off, and IsActive
 * defaults to true.
 */
using System;
using System.Linq;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Mockup.Switch")]
    public class MockupSwitch : MockupBase
    {
        public static readonly AutomatedPropertyKey IsActivePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        [UpdatesVisuals]
        public bool IsActive
        {
            get { return (bool)GetValue(IsActivePropertyKey); }
            set { SetValue(IsActivePropertyKey, value); }
        }

        protected double CornerIndent
        {
            // Width of each rounded end, capped at 10: a width of 100 gives 10, a width of 20
            // gives 5.
            get { return Math.Min(10, Size.X / 4); }
        }

        private double BorderFactor
        {
            get { return 0.3; }
        }

        public override Margins TextMargins
        {
            get
            {
                var margins = base.TextMargins;
                // Insets the text by the section width plus one rounded end, for example 100 * 0.3
                // + 10 = 40. The inset goes into the second Margins argument when active and the
                // first when not.
                var indent = Size.X * BorderFactor + CornerIndent;

                if (IsActive)
                {
                    margins += new Margins(0, indent, 0, 0);
                }
                else
                {
                    margins += new Margins(indent, 0, 0, 0);
                }

                return margins;
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The track's ends bow outward to x 0 and to the full width, and it is filled with
            // ForeFill.
            DrawPrimitive(context, CornerIndent, -1, Size.X - CornerIndent, 1, ForeFill);

            if (IsActive)
            {
                // The active section runs from the left end to 70% of the width, and its right end
                // bows back toward smaller x.
                DrawPrimitive(context, CornerIndent, -1, Size.X * (1 - BorderFactor), -1, Fill);
            }
            else
            {
                // The inactive section runs from 30% of the width to the right end, and its left
                // end bows toward larger x.
                DrawPrimitive(context, Size.X * BorderFactor, +1, Size.X - CornerIndent, +1, BackFill2);
            }

            var bounds = TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, Size));
            DrawText(context, GetText(), bounds.Location, bounds.Size);
        }

        private void DrawPrimitive(IDrawingContext context, double leftIndent, int leftSign, double rightIndent, int rightSign, FillPattern fill)
        {
            // Each end is bowed by CornerIndent times its sign through two quadratic curves
            // meeting at mid-height; -1 bows toward smaller x and +1 toward larger x.
            var pa0 = new Vector2D(leftIndent, 0);
            var pa1 = pa0 + new Vector2D(CornerIndent, 0) * leftSign;

            var pb0 = new Vector2D(leftIndent, Size.Y);
            var pb1 = pb0 + new Vector2D(CornerIndent, 0) * leftSign;

            var pc0 = new Vector2D(rightIndent, Size.Y);
            var pc1 = pc0 + new Vector2D(CornerIndent, 0) * rightSign;

            var pd0 = new Vector2D(rightIndent, 0);
            var pd1 = pd0 + new Vector2D(CornerIndent, 0) * rightSign;

            var geometry = new DrawingPathGeometry(pa0, true, true);
            geometry.AddQuadraticBezier(pa1, (pa1 + pb1) / 2);
            geometry.AddQuadraticBezier(pb1, pb0);
            geometry.AddLine(pc0);
            geometry.AddQuadraticBezier(pc1, (pc1 + pd1) / 2);
            geometry.AddQuadraticBezier(pd1, pd0);
            context.DrawGeometry(geometry, fill, this.GetPen());
        }

        protected string GetText()
        {
            // Non-empty text wins. Otherwise On or Off is looked up by key, with the same word
            // passed as the last argument.
            if (!String.IsNullOrEmpty(Text))
            {
                return Text;
            }
            else
            {
                if (!IsActive)
                {
                    return LocalizationManager.GetString("Belrelio.Diagrams.FlowCharts.Mockup", "Off", "Off");
                }
                else
                {
                    return LocalizationManager.GetString("Belrelio.Diagrams.FlowCharts.Mockup", "On", "On");
                }
            }
        }
    }
}
