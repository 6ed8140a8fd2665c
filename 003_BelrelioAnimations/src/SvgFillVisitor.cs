/*
 * Translates fill patterns into SVG paint values. Gradients are written as definitions into a
 * separate defs builder, and the result is a url(#id) reference to them. Solid, hatch and bitmap
 * fills become a color string instead. Result holds only the most recently visited fill. Ids come
 * from the render context's generator, keyed by the owner object and the postfix, and stop ids are
 * added when requested.
 */
using Belrelio.Drawing;
using Belrelio.Animations.Render;

namespace Belrelio.Animations
{
    public partial class SvgFillVisitor : IFillPatternVisitor
    {
        public SvgFillVisitor(HtmlRenderContext context, ScriptBuilder defs, object owner, string postfix, bool generateIdsForSteps = false)
        {
            this.context = context;
            this.defs = defs;
            this.owner = owner;
            this.postfix = postfix;
            this.generateIdsForSteps = generateIdsForSteps;
        }

        public string Result { get; private set; }

        public void Visit(MultiStepLinearFill fill)
        {
            // The definition and the reference share one generated id, so the painted shape points
            // at this gradient.
            string id = context.IDGenerator.GetId(owner, "", postfix);

            defs.StartTag("linearGradient");
            defs.WriteStringAttribute("id", id);
            defs.WriteDoubleAttribute("x1", fill.StartPoint.X);
            defs.WriteDoubleAttribute("y1", fill.StartPoint.Y);
            defs.WriteDoubleAttribute("x2", fill.EndPoint.X);
            defs.WriteDoubleAttribute("y2", fill.EndPoint.Y);
            // objectBoundingBox makes the coordinates fractions of the painted shape's box, so 0,0
            // to 1,0 runs left to right across it.
            defs.WriteStringAttribute("gradientUnits", "objectBoundingBox");
            defs.EndTag(false);
            // Stops are indented one level inside the gradient element.
            defs.IncreaseIndent();
            AddStops(fill);
            defs.DecreaseIndent();
            defs.CloseTag("linearGradient");
            Result = "url(#" + id + ")";
        }

        public void Visit(LinearFill fill)
        {
            // A linear fill is converted to the multi-step form and written by the same code.
            Visit(fill.ConvertToMultiStepLinear());
        }

        /// <summary>
        /// Center and radius are fractions of the shape's bounding box, like the linear points.
        /// </summary>
        public void Visit(RadialFill fill)
        {
            string id = context.IDGenerator.GetId(owner, "", postfix);

            defs.StartTag("radialGradient");
            defs.WriteStringAttribute("id", id);
            defs.WriteDoubleAttribute("cx", fill.Center.X);
            defs.WriteDoubleAttribute("cy", fill.Center.Y);
            defs.WriteDoubleAttribute("r", fill.Radius);
            defs.WriteStringAttribute("gradientUnits", "objectBoundingBox");
            defs.EndTag(false);
            defs.IncreaseIndent();
            AddStops(fill);
            defs.DecreaseIndent();
            defs.CloseTag("radialGradient");
            Result = "url(#" + id + ")";
        }

        /// <summary>
        /// Hatches and bitmaps have no definition here; they are written as their replacement
        /// color.
        /// </summary>
        public void Visit(HatchFill fill)
        {
            Result = fill.GetReplaceColor().ToHexColor();
        }

        public void Visit(BitmapFill fill)
        {
            Result = fill.GetReplaceColor().ToHexColor();
        }

        public void Visit(SolidFill fill)
        {
            // A fill judged transparent becomes none rather than a color.
            Result = FillPattern.IsFillTransparent(fill) ? "none" : fill.Color.ToHexColor();
        }

        private void AddStops(GradientFillBase fill)
        {
            int i = 0;
            foreach (var item in fill.Stops)
            {
                defs.StartTag("stop");

                // Stop ids extend the postfix with the stop index, so postfix "f" gives "f_stop0",
                // "f_stop1" and so on, each passed to the generator.
                if (generateIdsForSteps)
                {
                    string id = context.IDGenerator.GetId(owner, "", postfix + "_stop" + i);
                    defs.WriteStringAttribute("id", id);
                }
                defs.WriteDoubleAttribute("offset", item.Offset);
                defs.WriteStringAttribute("stop-color", item.Color.ToHexColor());
                // Opacity is written only for colors that are not fully opaque, as alpha over 255,
                // so alpha 51 gives 0.2.
                if (item.Color.A != 255)
                {
                    defs.WriteDoubleAttribute("stop-opacity", item.Color.A / 255.0);
                }

                // Each stop is written as a self-closing element.
                defs.EndTag(true);
                i++;
            }
        }

        private HtmlRenderContext context;
        private ScriptBuilder defs;
        private object owner;
        private string postfix;
        private bool generateIdsForSteps;
    }
}
