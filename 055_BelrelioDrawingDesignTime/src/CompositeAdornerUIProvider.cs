/*
 * Draws and hit-tests a composite adorner. For each child it resolves a provider through the
 * adorner's container and delegates to it, in Children order.
 */
using Belrelio.Drawing.DesignTime;
using Belrelio.Drawing;
using Android.Graphics;
using Android.Util;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(CompositeAdorner))]
    public class CompositeAdornerUIProvider : AdornerUIProvider<CompositeAdorner>
    {
        protected override void Draw(CompositeAdorner adorner, Android.Graphics.Canvas canvas)
        {
            foreach (var child in adorner.Children)
            {
                var uiProvider = adorner.Container.Resolve<IAdornerUIProvider>(child);
                // A child with no resolvable provider is logged and skipped, and the remaining
                // children are still drawn.
                if (uiProvider != null)
                    uiProvider.Draw(child, canvas);
                else
                    Log.Error("Unknow adorner", child.GetType().Name);
            }
        }

        /// <summary>
        /// Returns the first child hit in Children order, so where children overlap the one drawn
        /// first wins. Children without a provider are skipped silently, and the result is null
        /// when no child is hit.
        /// </summary>
        protected override Adorner HitAdorner(CompositeAdorner adorner, Rectangle2D rectangle)
        {
            foreach (var child in adorner.Children)
            {
                var uiProvider = adorner.Container.Resolve<IAdornerUIProvider>(child);
                if (uiProvider != null)
                {
                    var hitAdorner = uiProvider.HitAdorner(child, rectangle);
                    if (hitAdorner != null)
                        return hitAdorner;
                }
            }
            return null;
        }
    }
}
