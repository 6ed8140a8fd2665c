/*
 * Renders one drawing element as an SVG group whose data-type attribute holds the element's
 * runtime type name, then walks a composite's Elements. Each composite child gets a nested
 * CompositeElementPresenter, and every other child gets an ElementPresenter; both receive the
 * child through the Element parameter, so nesting recurses to any depth.
 */
namespace Belrelio.Drawing.Blazor
{
  using Belrelio.Diagrams;
  using Microsoft.AspNetCore.Components.Rendering;

  public class CompositeElementPresenter : ElementPresenterBase
  {
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenElement(0, "g");
      builder.AddAttribute(1, "data-type", Element.GetType().Name);
      builder.AddMarkupContent(2, "\n\n");
      // A non-composite Element still yields an empty group carrying only its data-type attribute.
      if (Element is ICompositeDrawingElement composite)
      {
        // No key is set, so Blazor matches children by position; inserting a child near the front
        // re-renders every later one.
        foreach (IDrawingElement child in composite.Elements)
        {
          if (child is ICompositeDrawingElement)
          {
            builder.AddContent(3, "      ");
            builder.OpenComponent<CompositeElementPresenter>(4);
            builder.AddAttribute(5, "Element", child);
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n");
          }
          else
          {
            builder.AddContent(7, "      ");
            builder.OpenComponent<ElementPresenter>(8);
            builder.AddAttribute(9, "Element", child);
            builder.CloseComponent();
            builder.AddMarkupContent(10, "\n");
          }
        }
      }
      builder.AddMarkupContent(11, "\n");
      builder.CloseElement();
    }
  }
}
