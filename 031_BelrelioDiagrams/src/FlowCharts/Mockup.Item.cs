/*
 * Initializes a dropped mockup item. It converts a font size of at least 12 points to pixels. It
 * then gives a default size chosen by item kind.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{

    /// <summary>
    /// A controller that controls behaviour of an Mockup component, when the component is dropped onto the canvas.
    /// </summary>
    [Initializer(typeof(MockupItem))]
    public class MockupItemInitializer : Initializer<MockupItem>
    {
        public override void Drop(MockupItem element, Vector2D point)
        {
            // Read before base.Drop runs, so the calculation uses the size the element had on
            // entry.
            var fs = element.FontSize;
            base.Drop(element, point);
            // The larger of the entry value and 12 is converted from points to pixels; an entry of
            // 10 becomes 12 points, and 14 stays 14 points.
            element.FontSize = MeasureUnit.ConvertTo(MeasureUnit.Point, MeasureUnit.Pixel, Math.Max(fs, 12.0));
            // default sizes for diferent mockup elements.
            switch (element.Kind)
            {
                case MockupItemKind.Button:
                case MockupItemKind.TextBox:
                    element.Size = new Vector2D(120, 40);
                    break;
                case MockupItemKind.Label:
                case MockupItemKind.Link:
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
