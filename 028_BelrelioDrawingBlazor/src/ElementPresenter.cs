/*
 * Draws the bound element by asking it for a visual and drawing that visual into a new SVG drawing
 * context on each render, so path caches never outlive one render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Belrelio.Drawing.Blazor
{
    public class ElementPresenter : ElementPresenterBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Element != null)
            {
                var render = new BlazorDrawingContext(builder);
                var visual = Element.GetVisual(render);
                visual.Draw(render);
            }
        }
    }
}
