/*
 * Produces repeated copies of a composite's first child. While dirty, an update clones that child
 * through the serialization service until the generated list reaches RepeatCount, then positions
 * every copy horizontally. The generated elements are kept apart from the children and are what
 * the bounding boxes measure, while moving the repeater moves the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public abstract class RepeaterBase : CompositeElement, IGeneratedContent
    {
        protected abstract int RepeatCount { get; }
        private List<Element> generatedElements = new List<Element>();

        public IList<Element> GeneratedElements => generatedElements;

        /// <summary>
        /// Starts true so that the first update generates copies.
        /// </summary>
        private bool isDirty = true;

        public override bool Inseparable => true;

        private void InvalidateGeneratedElements()
        {
            isDirty = true;
        }

        private void ResetGeneratedElements()
        {
            generatedElements.Clear();
            isDirty = true;
        }

        private void GenerateElements(ElementUpdateArgs args)
        {
            // Without a child there is nothing to copy, so any previous copies are dropped.
            var sourceElement = Elements.Count > 0 ? Elements[0] : null;
            if (sourceElement == null)
            {
                generatedElements.Clear();
                isDirty = false;
                return;
            }

            // Adds only the shortfall: with RepeatCount 9 and 4 existing copies, 5 clones are
            // added.
            if (generatedElements.Count < RepeatCount)
            {
                int missingCount = RepeatCount - generatedElements.Count;
                for (int i = 0; i < missingCount; i++)
                {
                    generatedElements.Add(CreateElement(args, sourceElement));
                }
            }

            // Every copy, new or old, gets its position refreshed.
            for (int i = 0; i < generatedElements.Count; i++)
            {
                UpdateElement(args, i);
            }

            isDirty = false;
        }

        private void UpdateElement(ElementUpdateArgs args, int i)
        {
            // Copy i is shifted 100 units per index, so copies 0, 1 and 2 sit at OffsetX 0, 100
            // and 200.
            generatedElements[i].OffsetX = i * 100;
        }

        private Element CreateElement(ElementUpdateArgs args, Element source)
        {
            return args.SerializationService.CreateClone(source);
        }

        public override void Update(ElementUpdateArgs args)
        {
            // Copies are regenerated only while dirty. After that, updates do nothing until the
            // flag is set again.
            if (isDirty)
            {
                GenerateElements(args);
            }
        }

        public override Rectangle2D GetOriginalBoundingBox()
        {
            if (GeneratedElements.Count > 0)
            {
                // Takes the union of the copies' own boxes, starting from the first so that no
                // empty box is merged in. With no copies, the default rectangle is returned.
                var bound = GeneratedElements[0].GetOriginalBoundingBox();
                for (int i = 1; i < GeneratedElements.Count; i++)
                {
                    bound |= GeneratedElements[i].GetOriginalBoundingBox();
                }

                return bound;
            }

            return default(Rectangle2D);
        }

        public override Rectangle2D GetBoundingBox(IDrawingElement ancestor)
        {
            var bb = GetOriginalBoundingBox();

            var transform = TransformTreeUtilities.ToAncestorSystem(this, ancestor);

            return Rectangle2D.BuildByPoints(transform.Apply(bb.BottomLeft), transform.Apply(bb.BottomRight), transform.Apply(bb.TopLeft), transform.Apply(bb.TopRight));
        }

        public override Rectangle2D GetBoundingBox()
        {
            return GetBoundingBox(null);
        }

        public override void MoveCore(Vector2D delta, Vector2D localDelta)
        {
            // Moves the source children, not the generated copies.
            foreach (var item in Elements)
            {
                item.Move(delta);
            }
        }
    }
}
