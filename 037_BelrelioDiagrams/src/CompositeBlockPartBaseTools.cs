/*
 * Supports the parts of a composite block. The editor provider opens an in-place text box only for
 * parts that display text. It places that box on the part's text bounds, turned by the parent's
 * rotation. The design-time behaviour stops a composite block's children from being deleted or
 * copied. Each part gets a border adorner on top of the base handles.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Brush = System.Windows.Media.Brush;
using FrameworkElement = System.Windows.FrameworkElement;

namespace Belrelio.Diagrams
{
    [InplaceEditorProvider(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseEditorProvider : TextInplaceEditorProviderBase<CompositeBlockPartBase>
    {
        public override FrameworkElement CreateEditor(CompositeBlockPartBase element, string text)
        {
            // Non-empty incoming text replaces the part's text before the text box is built.
            // Whether text was supplied is also passed to CreateTextBox.
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }

            return CreatePageContainer(CreateRectangleContainer(element, CreateTextBox(element, !string.IsNullOrEmpty(text))));
        }

        public override bool GetSupportEditor(CompositeBlockPartBase element)
        {
            return element.TextDisplay;
        }

        protected override void UpdateTextBoxPosition(CompositeBlockPartBase element, System.Windows.Controls.Grid textBoxContainer, System.Windows.Controls.TextBox textBox)
        {
            textBox.VerticalAlignment = 
                DrawingUtilities.ConvertToVerticalAlignment(element.VerticalAlignment);
            
            textBox.HorizontalAlignment = 
                DrawingUtilities.ConvertToHorizontalAlignment(element.TextAlignment);
            
            textBox.TextAlignment = 
                DrawingUtilities.ConvertToTextAlignment(element.TextAlignment);

            Rectangle2D rect = element.TextBounds;

            CompositeTransform transform = textBoxContainer.RenderTransform as CompositeTransform;

            // A missing or different RenderTransform is replaced with a CompositeTransform, so the
            // rotation below has somewhere to go.
            if (transform == null)
            {
                transform = (textBoxContainer.RenderTransform = new CompositeTransform()) as CompositeTransform;
            }

            // The translation is cleared because the position is set through Canvas.Left and
            // Canvas.Top instead.
            transform.TranslateX = 0;
            transform.TranslateY = 0;
            transform.Rotation = element.Parent.Rotation;
            // The part's text bounds are relative to the parent, so the offset is rotated by the
            // parent's rotation and added to its location. With no rotation, a parent at (100,50)
            // and bounds at (10,0) place the box at (110,50).
            rect = new Rectangle2D(element.Parent.Location + rect.Location.Rotate(GeometryUtilities.ConvertToRadians(element.Parent.Rotation)), rect.Size);

            Canvas.SetLeft(textBoxContainer, rect.X);
            Canvas.SetTop(textBoxContainer, rect.Y);

            textBoxContainer.Width = rect.Width;
            textBoxContainer.Height = rect.Height;
        }
    }

    [DesignTimeBehaviour(typeof(CompositeBlock))]
    public class CompositeBlockDesignTimeBehaviour : DesignTimeBehaviour<CompositeBlock>
    {
        public override bool CanChildBeDeleted(CompositeBlock element)
        {
            return false;
        }

        public override bool CanChildBeCopied(CompositeBlock element)
        {
            return false;
        }
    }

    [AdornersProvider(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseAdornersProvider : AdornersProvider<CompositeBlockPartBase>
    {
        public override void GetAdorners(CompositeBlockPartBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            // A border adorner is added alongside the base handles.
            adorners.Add(new BorderAdorner(Container, element));
        }
    }
}
