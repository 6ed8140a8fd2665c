/*
 * Generates one drag handle for each boundary between neighbouring parts of a CompositeBlock.
 * Dragging a handle moves the boundary between part i and part i+1 and recomputes their offsets
 * and their Portion or Size, depending on whether each part is scalable or fixed-size.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class CompositeBlockAdornerGroup : GeneratedAdorner
    {
        public CompositeBlockAdornerGroup(IContainer container, IDrawingElement element) : base(container, element, "Location,Size,Rotation,Elements")
        {
            CompositeBlock = element as CompositeBlock;
        }

        public CompositeBlock CompositeBlock { get; set; }

        public override IList<Adorner> Generate()
        {
            IList<Adorner> adorners = new List<Adorner>();
            // Stopping at Count - 1 gives one handle per adjacent pair, so n parts get n - 1
            // handles and a single part gets none.
            for (int i=0; i< CompositeBlock.Elements.Count-1; i++)
            {
                // Copying i into j gives each lambda its own index; a C# for-loop variable is
                // shared across iterations, so capturing i would make every handle use the final
                // value.
                int j = i;
                adorners.Add(new PointAdorner(Container, CompositeBlock.Elements[i], () => GetResizeAdorner(CompositeBlock, j), 
                    (Vector2D value) => { SetResizeAdorner(CompositeBlock, j, value); }, "Portion,Size"));
            }
            return adorners;
        }
        

        private Vector2D GetResizeAdorner(CompositeBlock element, int index)
        {
            return element.ToExternalCoords(element.Elements[index].Bounds.BottomCenter);
        }

        private void SetResizeAdorner(CompositeBlock element, int index, Vector2D value)
        {
            var lowerPart = element.Elements[index];
            var higherPart = element.Elements[index+1];
            value = element.ToInternalCoords(value);
            double top = lowerPart.Bounds.Top, bottom = higherPart.Bounds.Bottom;
            // The new boundary is clamped one unit inside the span running from part i's top to
            // part i+1's bottom, so neither part can shrink to zero height.
            double newBottom = MathUtilities.Clamp(value.Y, top + 1, bottom - 1);
            var lowerScalable = lowerPart as ScalableCompositeBlockPart;
            var higherScalable = higherPart as ScalableCompositeBlockPart;
            var lowerFixed = lowerPart as FixedSizeCompositeBlockPart;
            var higherFixed = higherPart as FixedSizeCompositeBlockPart;
            // Part i+1 is re-anchored to start where part i now ends: it takes part i's relative
            // offset, and part i's new height is added to part i's absolute offset.
            higherPart.RelativeOffset = lowerPart.RelativeOffset;
            higherPart.AbsoluteOffset = lowerPart.AbsoluteOffset + (newBottom - top);
            if (lowerScalable != null)
                lowerScalable.Portion = (newBottom - top) / (element.Size.Y - element.SumAbsolute) * element.SumRelative;
            if (higherScalable != null)
                higherScalable.Portion = (bottom - newBottom) / (element.Size.Y - element.SumAbsolute) * element.SumRelative;
            if (lowerFixed != null)
                lowerFixed.Size = newBottom - top;
            if (higherFixed != null)
                higherFixed.Size = bottom - newBottom;
            lowerPart.InvalidateVisuals();
            higherPart.InvalidateVisuals();
        }

    }
}
