/*
 * Builds one square drag handle on each boundary between neighbouring parts of a composite block,
 * so dragging it moves that boundary up or down. Each handle sits at the bottom-centre of the
 * upper part. When it is dragged, the pointer is converted to block-internal coordinates and
 * clamped between the two parts. The height is then shared between them by adjusting the second
 * part's offset and each part's portion or fixed size.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class CompositeBlockAdornerGroup : CompositeAdorner
    {
        List<Adorner> adorners = new List<Adorner>();

        public CompositeBlockAdornerGroup(IContainer container, CompositeBlock element) : base(container)
        {
            CompositeBlock = element;
            CreateChildren();
        }

        public CompositeBlock CompositeBlock { get; }

        protected override IList<Adorner> Children
        {
            get
            {
                return adorners;
            }
        }

        protected void CreateChildren()
        {
            // There are Count - 1 handles, one for each gap between parts i and i + 1, so a block
            // with zero or one part gets none; index copies i so each lambda keeps its own value.
            for (int i = 0; i < CompositeBlock.Elements.Count - 1; i++)
            {
                int index = i;
                    adorners.Add(new DelegatePointAdorner(
                        Container, CompositeBlock,
                        () => GetResizeAdorner(CompositeBlock, index),
                        (value) => SetResizeAdorner(CompositeBlock, index, value),
                    true, PointAdornerStyle.Square, true));
            }
        }

        private Vector2D GetResizeAdorner(CompositeBlock element, int index)
        {
            return element.ToExternalCoords(element.Elements[index].Bounds.BottomCenter);
        }

        private void SetResizeAdorner(CompositeBlock element, int index, Vector2D value)
        {
            CompositeBlockPartBase first = element.Elements[index], second = element.Elements[index + 1];
            value = element.ToInternalCoords(value);
            double top = first.Bounds.Top, bottom = second.Bounds.Bottom;
            // The boundary stays at least one unit inside the span from the first part's top to
            // the second part's bottom; for example, top 0, bottom 100 and a drag to 150 gives 99.
            double newY = MathUtilities.Clamp(value.Y, top + 1, bottom - 1);
            ScalableCompositeBlockPart firstScalable = first as ScalableCompositeBlockPart;
            ScalableCompositeBlockPart secondScalable = second as ScalableCompositeBlockPart;
            FixedSizeCompositeBlockPart firstFixed = first as FixedSizeCompositeBlockPart;
            FixedSizeCompositeBlockPart secondFixed = second as FixedSizeCompositeBlockPart;
            // The second part now starts where the first part starts, moved down by the first
            // part's new height.
            second.RelativeOffset = first.RelativeOffset;
            second.AbsoluteOffset = first.AbsoluteOffset + (newY - top);
            if (firstScalable != null)
            {
                // A scalable part's portion is its height as a share of the block height left over
                // after absolute sizes, scaled by the total of all portions.
                firstScalable.Portion = (newY - top) / (element.Size.Y - element.SumAbsolute) * element.SumRelative;
            }
            if (secondScalable != null)
            {
                secondScalable.Portion = (bottom - newY) / (element.Size.Y - element.SumAbsolute) * element.SumRelative;
            }
            if (firstFixed != null)
            {
                firstFixed.Size = newY - top;
            }
            if (secondFixed != null)
            {
                secondFixed.Size = bottom - newY;
            }
            first.InvalidateVisuals();
            second.InvalidateVisuals();
        }
    }
}
