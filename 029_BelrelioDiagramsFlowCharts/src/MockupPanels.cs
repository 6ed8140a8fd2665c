/*
 * Configures the accordion mockup. A dropped accordion is sized to 250x300. Its in-place text
 * editor takes any non-empty typed text into the element first, then anchors the editor's
 * container at the top-right corner of the element's bounding box.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(MockupAccordion))]
    public class MockupAccordionInitializer : Initializer<MockupAccordion>
    {
        public override void Drop(MockupAccordion element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(250, 300);
        }
    }

    [InplaceEditorProvider(typeof(MockupAccordion))]
    public class MockupAccordionEditorProvider : TextInplaceEditorProviderBase<MockupAccordion>
    {
        public override FrameworkElement CreateEditor(MockupAccordion element, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }
            // The boolean tells CreateTextBox whether text was supplied when the editor was
            // opened.
            return CreatePageContainer(CreateTextBox(element, !string.IsNullOrEmpty(text)));
        }
        protected override void UpdateTextBoxPosition(MockupAccordion element, Grid textBoxContainer, TextBox textBox)
        {
            // The base positioning runs first. The Left and Top set below then override it, which
            // anchors the container at the bounding box's top-right corner.
            base.UpdateTextBoxPosition(element, textBoxContainer, textBox);
            var boundingBox = element.GetBoundingBox();
            var position = boundingBox.TopRight;
            Canvas.SetLeft(textBoxContainer, position.X);
            Canvas.SetTop(textBoxContainer, position.Y);
        }
    }
}
