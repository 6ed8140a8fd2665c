/*
 * Walks a tree of drawing elements to draw it, hit-test points against it and measure its visual
 * bounds. Each method recurses through composite elements, and for a SpriteGroup it visits only
 * the sprite's Frame. Draw and the first two hit tests move into each element's local space
 * through its visual transform. Draw wraps every visible element in Start and End calls on the
 * context, so those calls nest the same way the tree does. The hit tests visit children from last
 * to first, which is the reverse of drawing order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public sealed class AnimatorProjector : IProjector
    {
        /// <summary>
        /// The projector has no fields, so this one shared instance can serve every caller.
        /// </summary>
        public static readonly AnimatorProjector Instance = new AnimatorProjector();

        public void Draw(IDrawingElement element, IDrawingContext context, Func<IDrawingElement, bool> filter = null, bool invertFilter = false)
        {
            // Invisible elements return before any Start call, so no matching End call is owed,
            // and their whole subtree is skipped.
            if (!element.IsVisible)
                return;

            // A null filter accepts every element.
            var accepted = filter == null || filter(element);

            // Elements without a visual transform get the identity, so every visible element still
            // emits a StartTransform/EndTransform pair.
            var transform = (element as IHasVisualTransform)?.GetVisualTransform() ?? AffineTransform.CreateIdentity();

            // StartElement and StartTransform are closed in reverse order at the end of the
            // method, so every path past this point has to reach those End calls.
            context.StartElement(element);
            context.StartTransform(transform);
            
            // Own content is drawn when accepted differs from invertFilter. Normally only accepted
            // elements draw their content; with invertFilter set, only rejected ones do.
            if (accepted != invertFilter)
            {
                if (element is IGeneratedContent gcontent)
                {
                    // Generated elements are drawn with no filter, so everything they produce
                    // appears once their owner passes.
                    foreach (var o in gcontent.GeneratedElements)
                        Draw(o, context, null);
                }
                else
                {
                    element.GetVisual(context).Draw(context);
                }
            }

            // Children are skipped only when the filter is inverted and this element is accepted.
            // Example: the filter accepts a group and invertFilter is true; the group's own
            // content (true != true is false) and all of its children are left out.
            if (!(invertFilter & accepted))
            {

                if (element is ICompositeDrawingElement gelement)
                {
                    var cgelement = element as Element;
                    var clip = element as ClipGroup;
                    // A layer is opened for partial opacity or for any ClipGroup, even at full
                    // opacity. The same test further down closes it, so the two conditions must
                    // stay identical.
                    if (cgelement.Opacity != 1.0 || clip != null)
                    {
                        // A context without the extended interface draws the layer without the clip.
                        if (context is IDrawingContext_Ex contextEx)
                            contextEx.StartOpacityLayer(cgelement.Opacity, null, clip?.GetClipGeometry());
                        else
                            context.StartOpacityLayer(cgelement.Opacity, null);
                    }
                    // A sprite draws only its Frame, and draws nothing when Elements is empty.
                    if (element is SpriteGroup sprite)
                    {
                        if (sprite.Elements.Count > 0)
                            if (accepted)
                            {
                                // Once a parent is accepted, its descendants are drawn unfiltered.
                                // A rejected parent passes the filter on, so each deeper element
                                // is tested on its own.
                                Draw(sprite.Frame, context, null);
                            }
                            else
                            {

                                Draw(sprite.Frame, context, filter, invertFilter);
                            }
                    }
                    else
                    {
                        foreach (var o in gelement.Elements)
                            if (accepted)
                            {
                                Draw(o, context, null);
                            }
                            else
                            {
                                Draw(o, context, filter, invertFilter);
                            }
                    }
                    if (cgelement.Opacity != 1.0 || clip != null)
                    {
                        context.EndOpacityLayer();
                    }
                }
            }
            context.EndTransform();
            context.EndElement(element);
        }

        public IDrawingElement HitTest(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context)
        {
            // Invisible or locked elements, together with their subtrees, can never be hit.
            if (!element.IsVisible || element.IsLocked)
                return null;

            if (element is ISupportVisualTransform isvt)
            {
                // An element scaled below 0.001 on either axis is treated as unhittable, and so
                // are its children.
                if (isvt.ScaleX < 0.001 || isvt.ScaleY < 0.001)
                    return null;
            }

            var gelement = element as ICompositeDrawingElement;
            // The point is mapped into the element's local space by the inverse visual transform.
            // Children receive that local point, so nested transforms compose down the recursion.
            var inverseTransform = element is IHasVisualTransform transformed ? transformed.GetVisualTransform().Inverse() : AffineTransform.CreateIdentity();
            var transformedPoint = inverseTransform.Apply(point);
            if (gelement != null)
            {
                if (element is SpriteGroup sprite)
                {
                    if (sprite.Elements.Count > 0)
                    {
                        var t = HitTest(sprite.Frame, transformedPoint, tolerance, context);
                        if (t != null)
                            return t;
                    }
                }
                else
                {
                    // Children are tried from last to first, the reverse of Draw order, so the
                    // topmost child wins. The first hit found, however deep, is returned instead
                    // of the group.
                    for (int i = gelement.Elements.Count - 1; i >= 0; i--)
                    {
                        var ee = gelement.Elements[i];
                        var t = HitTest(ee, transformedPoint, tolerance, context);
                        if (t != null)
                            return t;
                    }
                }
            }
            // The element's own visual decides only when no child was hit.
            if (HitTest(element.GetVisual(context), transformedPoint, tolerance, context))
                return element;
            return null;
        }

        public IEnumerable<IDrawingElement> HitTestAll(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context)
        {
            // This is an iterator, so nothing runs until the result is enumerated, and each
            // enumeration walks the subtree afresh.
            if (!element.IsVisible || element.IsLocked)
                yield break;

            if (element is ISupportVisualTransform isvt)
            {
                if (isvt.ScaleX < 0.001 || isvt.ScaleY < 0.001)
                    yield break;
            }

            var gelement = element as ICompositeDrawingElement;
            var inverseTransform = element is IHasVisualTransform transformed ? transformed.GetVisualTransform().Inverse() : AffineTransform.CreateIdentity();
            var transformedPoint = inverseTransform.Apply(point);
            if (gelement != null)
            {
                if (element is SpriteGroup sprite)
                {
                    if (sprite.Elements.Count > 0)
                    {
                        foreach (var subelement in HitTestAll(sprite.Frame, transformedPoint, tolerance, context))
                            yield return subelement;
                    }
                }
                else
                {
                    // Unlike HitTest, every hit child is reported, topmost first, before the
                    // element's own results.
                    for (int i = gelement.Elements.Count - 1; i >= 0; i--)
                    {
                        var ee = gelement.Elements[i];
                        foreach (var subelement in HitTestAll(ee, transformedPoint, tolerance, context))
                            yield return subelement;
                    }
                }
            }
            // The own visual is tested here against the same local point handed to the children.
            if (HitTest(element.GetVisual(context), transformedPoint, tolerance, context))
            {
                // A hit on the element's own visual yields whatever OutwardAll returns for the
                // element, after all child results.
                foreach (var p in DrawingTreeUtilities.OutwardAll(element))
                {
                    yield return p;
                }
            }
        }

        public IEnumerable<IDrawingElement> HitTestAllByBounds(IDrawingElement element, Vector2D point, double tolerance, IHitTestContext context)
        {
            if (!element.IsVisible || element.IsLocked)
                yield break;

            // For composites only the children are tested, and the point is passed to them
            // unchanged. The group's own visual is never checked here.
            if (element is ICompositeDrawingElement gelement)
            {
                // обходим элементы в обратном порядке
                foreach (var ge in gelement.Elements.Reverse())
                {
                    foreach (IDrawingElement p in HitTestAllByBounds(ge, point, tolerance, context))
                    {
                        yield return p;
                    }
                }
            }
            else
            {
                // A leaf counts as hit when the point lies inside its bounding box grown by
                // tolerance. Only outside that box is the exact visual test used, as a second
                // chance.
                var bbox = element.GetBoundingBox();
                bbox = bbox.Inflate(tolerance);
                if (!bbox.Contains(point))
                    if (!HitTest(element.GetVisual(context), point, tolerance, context))
                        yield break;
                
                foreach (var p in DrawingTreeUtilities.OutwardAll(element))
                {
                    yield return p;
                }
            }
        }

        /// <summary>
        /// This bool overload takes a Visual, while the public HitTest returns an element; overload
        /// resolution picks this one for Visual arguments.
        /// </summary>
        static bool HitTest(Visual visual, Vector2D point, double tolerance, IHitTestContext context)
        {
            return visual.HitTest(point, tolerance, context);
        }

        public Rectangle2D GetVisualBounds(IDrawingElement element, IHitTestContext context)
        {
            if (element is ICompositeDrawingElement gelement)
            {
                // Composites take the union of their visible children's visual bounds,
                // recursively, and ignore their own visual. Only the children are checked for
                // IsVisible, not the element passed in.
                return Rectangle2D.UnionAll(gelement.Elements.Where(e => e.IsVisible).Select(e => GetVisualBounds(e, context)));
            }
            return element.GetVisual(context).GetBoundingBox(context);
        }
            
    }
}
