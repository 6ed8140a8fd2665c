/*
 * A group drawn inside an opacity layer with an optional shadow and clip. Draw opens the layer,
 * draws the children and closes it; bounds and hit tests come from CompositeVisualBase, so
 * opacity, shadow and clip do not affect them.
 */
namespace Belrelio.Drawing
{
    using System.Collections.Generic;

    public class OpacityLayerVisual : CompositeVisualBase
    {
        public OpacityLayerVisual(IEnumerable<Visual> children, double opacity, Shadow shadow, DrawingGeometry clipGeometry)
            : base(children)
        {
            this.Opacity = opacity;
            this.Shadow = shadow;
            this.ClipGeometry = clipGeometry;
        }

        public double Opacity
        {
            get;
        }

        public Shadow Shadow
        {
            get;
        }

        public DrawingGeometry ClipGeometry
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            // A clip needs the extended context interface. When the context does not implement it,
            // the layer is drawn without the clip.
            var contextEx = context as IDrawingContext_Ex;
            if (this.ClipGeometry != null && contextEx != null)
            {
                contextEx.StartOpacityLayer(this.Opacity, this.Shadow, this.ClipGeometry);
            }
            else
            {
                context.StartOpacityLayer(this.Opacity, this.Shadow);
            }

            // Children are drawn between the start and end calls so the layer covers all of them;
            // each start must be paired with the EndOpacityLayer below.
            foreach (var i in this.Children)
            {
                i.Draw(context);
            }

            context.EndOpacityLayer();
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
