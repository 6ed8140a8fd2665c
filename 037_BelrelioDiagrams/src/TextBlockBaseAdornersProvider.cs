/*
 * Adds a draggable text-position handle to text blocks, shown only when the text is non-empty and
 * placement is Custom. The getter starts from a base offset below the element, adds
 * TextDisplacement, rotates by the element's rotation and adds Location. The setter undoes those
 * steps in reverse order.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [AdornersProvider(typeof(TextBlockBase))]
  public class TextBlockBaseAdornersProvider : AdornersProvider<TextBlockBase>
  {
    public override void GetAdorners(TextBlockBase element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      PointAdorner textPointAdorner = new PointAdorner(Container, element,
        () => { return this.GetTextPosition(element); },
        (p) => { this.SetTextPosition(element, p); }, "TextDisplacement,Location,Size,Rotation",
        false, PointAdornerStyle.Automatic, InvalidateMode.Arrange);
      textPointAdorner.GetIsVisible = () => { return !string.IsNullOrEmpty(element.Text) && element.TextPlacement == TextPlacement.Custom; };
      textPointAdorner.IsVisibleTriggers = "Text,TextPlacement";

      adorners.Add(textPointAdorner);
    }

    Vector2D GetD(TextBlockBase element)
    {
      Vector2D size = element.Size;
      // The base offset is centred horizontally and 5 units below the bottom edge; for example,
      // size (100, 40) gives (50, 45).
      return new Vector2D(size.X / 2, element.Size.Y + 5);
    }

    public Vector2D GetTextPosition(TextBlockBase element)
    { return element.Location + (GetD(element) + element.TextDisplacement).Rotate(GeometryUtilities.ConvertToRadians(element.Rotation));}
    
    public void SetTextPosition(TextBlockBase element, Vector2D value)
    {element.TextDisplacement = (value - element.Location).Rotate(GeometryUtilities.ConvertToRadians(-element.Rotation)) - GetD(element);}
  }
}
