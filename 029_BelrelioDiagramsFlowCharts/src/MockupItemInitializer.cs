/*
 * Sets the font size and a default size for each kind of mockup item when the item is dropped onto
 * the drawing.
 */
using Belrelio.Drawing;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
  [Initializer(typeof(MockupItem))]
  public class MockupItemInitializer : Initializer<MockupItem>
  {
    public override void Drop(MockupItem element, Vector2D point)
    {
      // The font size is read before base.Drop, so the value converted below is the one the item
      // had before the drop.
      var oldFontSite = element.FontSize;
      base.Drop(element, point);
      // The pre-drop size, with 12 as its minimum, is converted from points to pixels. Kinds
      // missing from the switch keep whatever size base.Drop gave them.
      element.FontSize = MeasureUnit.ConvertTo(MeasureUnit.Point, MeasureUnit.Pixel, System.Math.Max(oldFontSite, 12));
      switch (element.Kind)
      {
        case MockupItemKind.Button:
        case MockupItemKind.TextBox:
          element.Size = new Vector2D(120, 40);
          break;
        case MockupItemKind.Link:
        case MockupItemKind.Label:
          element.Size = new Vector2D(120, 60);
          break;
        case MockupItemKind.RadioButtonOff:
        case MockupItemKind.CheckBoxOff:
        case MockupItemKind.RadioButtonOn:
        case MockupItemKind.CheckBoxOn:
        case MockupItemKind.ComboBox:
          element.Size = new Vector2D(100, 30);
          break;
        case MockupItemKind.NumericUpDown:
          element.Size = new Vector2D(40, 30);
          break;
      }
    }
  }
}
