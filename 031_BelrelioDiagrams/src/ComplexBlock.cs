/*
 * Draws a collection of child elements scaled to fit the block. The stored ContentSize is the
 * coordinate space the children are laid out in, and DrawContent stretches that space onto the
 * block's Size before drawing each child. A styles provider attached to the block is also passed
 * to every child, so the children pick up the same styles.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.ComplexBlock")]
    public class ComplexBlock : TextBlockBase
    {
        DrawingElementCollection<Element> elements;

        public ComplexBlock()
        {
            // The collection gets this block as its owner, so the children are tied to it from
            // construction.
            elements = new DrawingElementCollection<Element>(this);
        }

        /// <summary>
        /// Stored under the name "Shapes", not "Elements", so stored documents must keep that key.
        /// </summary>
        [StoredProperty("Shapes")]
        public DrawingElementCollection<Element> Elements => elements;

        [StoredProperty()]
        public Vector2D ContentSize
        {
            get;
            set;
        }

        protected override void RegisterPorts()
        {
            RegisterPort(CreateFigurePort());
        }

        public static ComplexBlock CreateWithStandardPorts()
        {
            return CustomConnectionPoint.CreateStandardPorts(new ComplexBlock());
        }

        public override void AttachStylesProvider(IStyleProvider provider)
        {
            base.AttachStylesProvider(provider);
            foreach (var e in Elements)
                e.AttachStylesProvider(provider);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The scale is worked out per axis: a Size of (200, 100) with a ContentSize of (100,
            // 100) gives (2, 1), which stretches the children only horizontally.
            Vector2D scale = Size.DivideComponents(ContentSize);
            var newContext = new GeometryTransformDrawingContext(context);
            newContext.StartTransform(AffineTransform.CreateScaleTransform(scale));
            foreach (var e in Elements)
                DiagramProjector.Instance.Draw(e, newContext, null, false);
            // Closes the scale transform that StartTransform opened, after every child has been
            // drawn inside it.
            newContext.EndTransform();
        }
    }
}
