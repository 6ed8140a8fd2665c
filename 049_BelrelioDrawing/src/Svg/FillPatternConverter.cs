/*
 * Turns a fill pattern into the XML element that the XML drawing context builds for it. A fresh
 * converter is made for each call, the fill visits it, and the matching Visit stores the element
 * in result for the static method to return.
 */
namespace Belrelio.Drawing.Svg
{
    using System.Xml;

    class FillPatternConverter : IFillPatternVisitor
    {
        private XmlDrawingContext context;

        private XmlElement result;

        public static XmlElement ConvertToXmlElement(FillPattern fill, XmlDrawingContext context, Rectangle2D bounds)
        {
            var drawing = new FillPatternConverter(context, bounds);
            // A null fill visits nothing, so the method returns null.
            fill?.Visit(drawing);
            return drawing.result;
        }

        private Rectangle2D Bounds
        {
            get;
        }


        public FillPatternConverter(XmlDrawingContext context, Rectangle2D bounds)
        {
            this.context = context;
            this.Bounds = bounds;
        }
        public void Visit(LinearFill fill)
        {
            this.result = this.context.NewLinearGradient(fill);
        }

        public void Visit(MultiStepLinearFill fill)
        {
            this.result = this.context.NewMultiStepGradient(fill);
        }

        public void Visit(RadialFill fill)
        {
            this.result = this.context.NewRadialGradient(fill);
        }

        public void Visit(SolidFill fill)
        {
            this.result = this.context.NewSolidFill(fill);
        }

        /// <summary>
        /// Only bitmap and hatch fills receive the Bounds; gradients and solid fills are built from
        /// the fill alone.
        /// </summary>
        public void Visit(BitmapFill fill)
        {
            this.result = this.context.NewBitmapFill(fill, this.Bounds);
        }

        public void Visit(HatchFill fill)
        {
            this.result = this.context.NewHatchFill(fill, this.Bounds);
        }
    }
}
