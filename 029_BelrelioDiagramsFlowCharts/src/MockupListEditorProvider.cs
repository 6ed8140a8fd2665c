/*
 * Supplies the in-place text editor for MockupList: CreateEditor copies any non-empty initial text
 * into the element and wraps a text box in a page container, and the editor is pinned to the
 * list's top-right corner.
 */
using System.Windows;
using Belrelio.Drawing;
using System.Windows.Controls;

namespace Belrelio.Diagrams.FlowCharts
{
    [InplaceEditorProvider(typeof(MockupList))]
    public class MockupListEditorProvider: TextInplaceEditorProviderBase<MockupList>
    {
        public override System.Windows.FrameworkElement CreateEditor(MockupList element, string text)
        {
            // Null or empty text leaves the element's current text alone; the flag passed to
            // CreateTextBox records whether text was supplied.
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }
            return base.CreatePageContainer(CreateTextBox(element, !string.IsNullOrEmpty(text)));
        }

		protected override void UpdateTextBoxPosition(MockupList element, System.Windows.Controls.Grid textBoxContainer, System.Windows.Controls.TextBox textBox)
		{
			base.UpdateTextBoxPosition(element, textBoxContainer, textBox);
			Rectangle2D boundingBox = element.GetBoundingBox();
			Vector2D topRight = boundingBox.TopRight;
			// These replace whatever Left and Top the base call set, placing the container at the
			// bounding box's top-right corner.
			Canvas.SetLeft(textBoxContainer, topRight.X);
			Canvas.SetTop(textBoxContainer, topRight.Y);
		}	
    }
}
