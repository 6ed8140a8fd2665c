/*
 * Supplies bounds handling, default setup and edit handles for a cubic Bezier connection defined
 * by StartPoint, EndPoint and two control points. The bounds setter, InitPosition and Drop all
 * place the control points the same way. The start-to-end vector is turned 60 degrees one way and
 * then the other, and the control points sit at a third and two thirds of its length from the
 * start, which gives an S-shaped curve. The adorners provider lets the user drag each control
 * point directly and adds a handle for the text position.
 */
namespace Belrelio.Diagrams
{
    using System.Collections.Generic;

    using Drawing;

    [Transformer(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionTransformer : Transformer<CubicBezierConnection>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            // The reported rotation is always 0, and the box comes straight from GetBoundingBox.
            var b = this.Element.GetBoundingBox();
            return new LogicalBounds(b.Location, b.Size, 0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Resizing rebuilds the curve from scratch, with the start at the top-left and the end
            // at the bottom-right. The control points are recomputed, so any custom control point
            // positions are replaced.
            var startPoint = this.Element.StartPoint = newLogicalBounds.GetTopLeft();
            var endPoint = this.Element.EndPoint = newLogicalBounds.GetBottomRight(); 
            this.Element.ControlPoint1 = startPoint + (endPoint - startPoint).Rotate(System.Math.PI / 3) / 3d;
            this.Element.ControlPoint2 = startPoint + (endPoint - startPoint).Rotate(-System.Math.PI / 3) / 3d * 2;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // Unlike SetLogicalBounds, this maps all four points through the transform, so the
            // curve keeps its shape.
            this.Element.ControlPoint1 = transform.Apply(this.Element.ControlPoint1);
            this.Element.ControlPoint2 = transform.Apply(this.Element.ControlPoint2);
            this.Element.StartPoint = transform.Apply(this.Element.StartPoint);
            this.Element.EndPoint = transform.Apply(this.Element.EndPoint);
        }
    }

   

    [Initializer(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionInitializer : Initializer<CubicBezierConnection>
    {


        public override void InitProperties(CubicBezierConnection element)
        {
            element.StyleName = "Connection";
        }

        public override void InitPosition(CubicBezierConnection element, Vector2D startPoint, Vector2D endPoint)
        {
            // Only the control points are set here; StartPoint and EndPoint are not assigned by
            // this method.
            element.ControlPoint1 = startPoint + (endPoint - startPoint).Rotate(System.Math.PI / 3) / 3d;
            element.ControlPoint2 = startPoint + (endPoint - startPoint).Rotate(-System.Math.PI / 3) / 3d * 2;
        }

        public override void Drop(CubicBezierConnection element, Vector2D point)
        {
            // The dropped curve runs diagonally through the drop point: a drop at (200, 100) gives
            // start (140, 40) and end (260, 160).
            var startPoint = element.StartPoint = point - new Vector2D(60, 60);
            var endPoint = element.EndPoint = point + new Vector2D(60, 60);
            element.ControlPoint1 = startPoint + (endPoint - startPoint).Rotate(System.Math.PI / 3) / 3d;
            element.ControlPoint2 = startPoint + (endPoint - startPoint).Rotate(-System.Math.PI / 3) / 3d * 2;
        }
    }


    [AdornersProvider(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionAdornersProvider : AdornersProvider<CubicBezierConnection>
    {
        public override void GetAdorners(CubicBezierConnection element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            adorners.AddAdornerPoint(this, element, this.GetFirstControlPoint, this.SetFirstControlPoint, "StartPoint,EndPoint");
            adorners.AddAdornerPoint(this, element, this.GetSecondControlPoint, this.SetSecondControlPoint, "StartPoint,EndPoint");
            var textAdorner = PointAdorner.Create(this.Container, element, e => e.TextPosition);
            // The text handle is shown only while Text is non-empty. Naming Text as the trigger
            // lets that visibility be checked again when Text changes.
            textAdorner.GetIsVisible = () => !string.IsNullOrEmpty(element.Text);
            textAdorner.IsVisibleTriggers = "Text";
            adorners.Add(textAdorner);
        }

        public Vector2D GetFirstControlPoint(CubicBezierConnection element)
        {
            return element.ControlPoint1;
        }

        public void SetFirstControlPoint(CubicBezierConnection element, Vector2D value)
        {
            element.ControlPoint1 = value;
        }

        public Vector2D GetSecondControlPoint(CubicBezierConnection element)
        {
            return element.ControlPoint2;
        }

        public void SetSecondControlPoint(CubicBezierConnection element, Vector2D value)
        {
            element.ControlPoint2 = value;
        }


    }
}
