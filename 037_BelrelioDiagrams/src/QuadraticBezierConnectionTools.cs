/*
 * Supplies the editing support for a quadratic Bezier connection: a transformer, an initializer,
 * an in-place text editor and drag handles. Whenever the end points are set from a box or a drop,
 * the control point is placed the same way. It lies at half the start-to-end vector, turned by π/3
 * (60°) and added to the start, which gives the new curve a default bend. The transformer reports
 * an axis-aligned bounding box. Affine transforms move all three points. The text editor is
 * centered on the text position, and the text handle is shown only while there is text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionTransformer : Transformer<QuadraticBezierConnection>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            Rectangle2D boundingBox = Element.GetBoundingBox();

            // The rotation is always zero, so the bounds are the axis-aligned bounding box.
            return new LogicalBounds(boundingBox.Location, boundingBox.Size, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            Vector2D startPoint, endPoint;

            // The curve runs from the top-left to the bottom-right corner of the new bounds, and
            // any previous bend is discarded.
            Element.StartPoint = startPoint = newLogicalBounds.GetTopLeft();
            Element.EndPoint = endPoint = newLogicalBounds.GetBottomRight();
            // The control point sits half the chord length from the start, 60° off the chord. A
            // chord of length 100 puts it 50 from the start.
            Element.ControlPoint = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 2;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // All three points go through the same transform, so the shape of the curve is kept
            // under affine maps.
            Element.ControlPoint = transform.Apply(Element.ControlPoint);
            Element.StartPoint = transform.Apply(Element.StartPoint);
            Element.EndPoint = transform.Apply(Element.EndPoint);
        }
    }

    [Initializer(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionInitializer : Initializer<QuadraticBezierConnection>
    {
        public override void InitProperties(QuadraticBezierConnection element)
        {
            element.StyleName = "Connection";
        }

        public override void InitPosition(QuadraticBezierConnection element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
            element.ControlPoint = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 2;
        }

        public override void Drop(QuadraticBezierConnection element, Vector2D point)
        {
            Vector2D startPoint, endPoint;

            // A drop makes a 120×120 diagonal centered on the drop point. Dropping at (200,200)
            // gives the start (140,140) and the end (260,260).
            element.StartPoint = startPoint = point - new Vector2D(60, 60);
            element.EndPoint = endPoint = point + new Vector2D(60, 60);
            element.ControlPoint = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 2;
        }
    }

    [InplaceEditorProvider(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionEditorProvider : TextInplaceEditorProviderBase<QuadraticBezierConnection>
    {
        public override FrameworkElement CreateEditor(QuadraticBezierConnection element, string text)
        {
            // Non-empty incoming text replaces the connection text before the box is built.
            if (!string.IsNullOrEmpty(text))
            {
                element.Text = text;
            }

            return CreatePageContainer(CreateTextBox(element, !string.IsNullOrEmpty(text)));
        }

        protected override void UpdateTextBoxPosition(QuadraticBezierConnection element, System.Windows.Controls.Grid textBoxContainer, System.Windows.Controls.TextBox textBox)
        {
            Vector2D pt = element.TextPosition;
            Vector2D size = new Vector2D(textBox.ActualWidth, textBox.ActualHeight);
            // Subtracting half the box's actual size centers it on TextPosition. A 40×20 box at
            // (100,100) gets its top-left corner at (80,90).
            Vector2D resPoint = pt - size.MultiplyComponents(new Vector2D(.5, .5));

            System.Windows.Controls.Canvas.SetLeft(textBoxContainer, resPoint.X);
            System.Windows.Controls.Canvas.SetTop(textBoxContainer, resPoint.Y);

            // NaN width and height let the container size itself to the text box.
            textBoxContainer.Width = double.NaN;
            textBoxContainer.Height = double.NaN;

            textBox.VerticalAlignment = VerticalAlignment.Center;
            textBox.HorizontalAlignment = HorizontalAlignment.Center;
            textBox.TextAlignment = TextAlignment.Center;
        }
    }

    [AdornersProvider(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionAdornersProvider : AdornersProvider<QuadraticBezierConnection>
    {
        public override void GetAdorners(QuadraticBezierConnection element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            #region Bend 

            // The bend handle edits ControlPoint directly, with no coordinate conversion, and
            // follows changes to either end point.
            adorners.AddAdornerPoint(this, element, GetControlPoint, SetControlPoint, "StartPoint,EndPoint");

            #endregion

            #region Text 

            // The text handle drags TextPosition. It is shown only while Text is non-empty and is
            // rechecked when Text changes.
            adorners.Add(
                PointAdorner.Create(
                    Container, element, e => e.TextPosition,
                    afterMovePoint: MovePointAfterMovePolicy.Undo)
                .SetIsVisible(() => !String.IsNullOrEmpty(element.Text))
                .SetIsVisibleTriggers("Text"));

            #endregion
        }

        public Vector2D GetControlPoint(QuadraticBezierConnection element)
        {
            return element.ControlPoint;
        }

        public void SetControlPoint(QuadraticBezierConnection element, Vector2D value)
        {
            element.ControlPoint = value;
        }
    }
}
