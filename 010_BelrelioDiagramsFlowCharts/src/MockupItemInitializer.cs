/*
 * Sets up a dropped MockupItem. Its font is at least 12 points, and its size is chosen by its
 * Kind.
 */
using Belrelio;
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupItem))]
    public class MockupItemInitializer : Belrelio.Drawing.Initializer<MockupItem>
    {
        public override void Drop(MockupItem element, Vector2D point)
        {
            // The font size is read before base.Drop, so the value the element carried before
            // dropping is the one used below.
            var fontSize = element.FontSize;
            base.Drop(element, point);
			// The larger of the earlier value and 12 is treated as points and converted to pixels.
			// For example, 10 becomes 12 points.
			element.FontSize = MeasureUnit.ConvertTo(MeasureUnit.Point, MeasureUnit.Pixel, Math.Max(fontSize, 12));
			// Kinds that are not listed keep whatever size base.Drop left.
			switch (element.Kind)
			{
			case MockupItemKind.Item: case MockupItemKind.Button: element.Size = new Vector2D(120, 40); break;
			case MockupItemKind.Popup: case MockupItemKind.Tooltip: element.Size = new Vector2D(120, 60); break;
				case MockupItemKind.Radio: case MockupItemKind.Checkbox: case MockupItemKind.Progress: case MockupItemKind.Slider: case MockupItemKind.User: element.Size = new Vector2D(100, 30); break;
				case MockupItemKind.Input: element.Size = new Vector2D(40, 30); break;
			}
        }
    }
}
