/*
 * Adds editing support for UML lifelines: two control-point handles, a caption handle at the text
 * position and an in-place text editor. The control-point handles read and write the element's
 * absolute control points directly, with no coordinate conversion. The editor centers its text box
 * on TextPosition, the same point where the caption handle is drawn, so the box opens over the
 * caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belrelio.Drawing;
using Belrelio.Framework;
using System.Windows.Markup;
using Belrelio.Diagrams;
using System.Linq.Expressions;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(UmlLifeline))]
    public class UmlLifelineAdornersProvider : AdornersProvider<UmlLifeline>
    {
        public override void GetAdorners(UmlLifeline element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The last argument lists the element properties that refresh this handle, so it
            // follows moves of either end point and of its own control point.
            this.AddAdornerPoint(adorners, element, this.GetFirstControlPoint, this.SetFirstControlPoint, "StartPoint,EndPoint,RelativeControlPoint1");
            this.AddAdornerPoint(adorners, element, this.GetSecondControlPoint, this.SetSecondControlPoint, "StartPoint,EndPoint,RelativeControlPoint2");

            // The caption handle shows only while the lifeline has text. Text is listed as its
            // visibility trigger, so visibility is checked again whenever the text changes.
            adorners.Add(PointAdorner.Create<UmlLifeline>(this.Container, element, e => e.TextPosition, false, PointAdornerStyle.Caption)
                .Do(t => t.GetIsVisible = () => !String.IsNullOrEmpty(element.Text))
                .Do(t => t.IsVisibleTriggers = "Text"));
        }

        public Vector2D GetFirstControlPoint(UmlLifeline element)
        {
            // The absolute point is returned as stored, with no ToExternalCoords step as the other
            // shapes use.
            return element.AbsoluteContolPoint1;
        }

        public void SetFirstControlPoint(UmlLifeline element, Vector2D value)
        {
            element.AbsoluteContolPoint1 = value;
        }

        public Vector2D GetSecondControlPoint(UmlLifeline element)
        {
            return element.AbsoluteContolPoint2;
        }

        public void SetSecondControlPoint(UmlLifeline element, Vector2D value)
        {
            element.AbsoluteContolPoint2 = value;
        }
    }

    [InplaceEditorProvider(typeof(UmlLifeline))]
    public class UmlLifelineEditorProvider : TextInplaceEditorProviderBase<UmlLifeline>
    {
        public override System.Windows.FrameworkElement CreateEditor(UmlLifeline element, string text)
        {
            // A non-empty text argument replaces the lifeline's text, while null or empty text
            // leaves the current text in place.
            if (!String.IsNullOrEmpty(text))
                element.Text = text;
            // CreateTextBox is also told whether text was passed in.
            return this.CreatePageContainer(this.CreateTextBox(element, !String.IsNullOrEmpty(text)));
        }

        protected override void UpdateTextBoxPosition(UmlLifeline element, System.Windows.Controls.Grid textBoxContainer, System.Windows.Controls.TextBox textBox)
        {
            var textPos = element.TextPosition;
            var textSize = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);
            // Subtracting half the box size centers the box on the text point. For example, a text
            // position of (100, 40) with a 60×20 box gives a top-left corner of (70, 30).
            var topLeft = textPos - textSize.MultiplyComponents(new Vector2D(0.5, 0.5));

            System.Windows.Controls.Canvas.SetLeft(textBoxContainer, topLeft.X);
            System.Windows.Controls.Canvas.SetTop(textBoxContainer, topLeft.Y);
            // NaN is WPF's auto size, so the container sizes itself to its content instead of
            // keeping a fixed size.
            textBoxContainer.Width = Double.NaN;
            textBoxContainer.Height = Double.NaN;
            textBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Centering inside the container matches the centering of topLeft above.
            textBox.TextAlignment = System.Windows.TextAlignment.Center;
        }
    }
}
