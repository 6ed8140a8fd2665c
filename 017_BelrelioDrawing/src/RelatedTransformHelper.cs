/*
 * Moves, rotates or applies an affine transform to drawing elements together with every element
 * linked to them through their move behaviours. Each public method hands its roots to
 * GetTransformers, which grows them into a closed set of related elements, skips ignored ones and
 * yields one ITransformer per remaining element. The caller then applies the same operation to
 * each transformer.
 */
using Belrelio.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Transform helper fo related shapes.
    /// </summary>
    public static partial class RelatedTransformHelper
    {
        /// <summary>
        /// Move element as related elements.
        /// </summary>
        /// <param name="container">Container.</param>
        /// <param name="delta">Delta.</param>
        /// <param name="rootElements">Root elements.</param>
        /// <param name="ignoreElements">Ignored elements.</param>
        public static void Move(IContainer container, Vector2D delta, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements = null)
        {
            // Every element gets the same delta, so related elements keep their positions relative
            // to one another.
            foreach (ITransformer transformService in GetTransformers(container, rootElements, ignoreElements))
            {
                transformService.Move(delta);
            }
        }

        /// <summary>
        /// Rotate element as related elements.
        /// </summary>
        /// <param name="container">Container.</param>
        /// <param name="pivot">Pivot point.</param>
        /// <param name="angle">Angle.</param>
        /// <param name="rootElements">Root elements.</param>
        /// <param name="ignoreElements">Ignored elements.</param>
        public static void Rotate(IContainer container, Vector2D pivot, double angle, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements = null)
        {
            foreach (ITransformer transformService in GetTransformers(container, rootElements, ignoreElements))
            {
                // All elements share one pivot, so the whole group turns as one rigid body.
                transformService.Rotate(pivot, angle);
            }
        }

        /// <summary>
        /// Apply affine transform for related elements.
        /// </summary>
        /// <param name="container">Container.</param>
        /// <param name="transform">Transform.</param>
        /// <param name="rootElements">Root elements.</param>
        /// <param name="ignoreElements">Ignored elements.</param>
        public static void ApplyAffineTransform(IContainer container, AffineTransform transform, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements = null)
        {
            foreach (ITransformer transformService in GetTransformers(container, rootElements, ignoreElements))
            {
                transformService.ApplyAffineTransform(transform);
            }
        }

        /// <summary>
        /// Iterator method: nothing is resolved until the caller starts enumerating.
        /// </summary>
        private static IEnumerable<ITransformer> GetTransformers(IContainer container, IEnumerable<IDrawingElement> rootElements, IEnumerable<IDrawingElement> ignoreElements)
        {
            // A set keeps each element once, so an element related to two roots is transformed
            // once, not twice.
            HashSet<IDrawingElement> elements = new HashSet<IDrawingElement>();
            foreach (IDrawingElement element in rootElements)
            {
                if (!elements.Contains(element))
                    elements.Add(element);
            }

            int count = 0;
            // Repeats until a pass adds nothing. For example, if A relates to B and B to C,
            // starting from {A} gives {A,B}, then {A,B,C}, then no growth, so the loop stops. With
            // no roots the body never runs.
            while (elements.Count != count)
            {
                count = elements.Count;
                // Snapshot, because adding to a HashSet while enumerating it throws.
                foreach (IDrawingElement element in elements.ToList())
                {
                    IMoveBehaviour move = container.Resolve<IMoveBehaviour>(element);
                    foreach (IDrawingElement related in move.GetRelatedElements())
                    {
                        if (!elements.Contains(related))
                            elements.Add(related);
                    }
                }
            }

            // A null ignore list becomes empty, and the list is built once rather than
            // re-enumerated for each element.
            var ignoreElementsList = ignoreElements == null ? new List<IDrawingElement>() : ignoreElements.ToList();
            foreach (IDrawingElement element in elements)
            {
                if (IsIgnore(element, ignoreElementsList))
                    continue;
                ITransformer transform = container.Resolve<ITransformer>(element);
                yield return transform;
            }
        }
    }
}
