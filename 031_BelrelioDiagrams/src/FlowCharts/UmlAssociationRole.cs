/*
 * A connection drawn as a three-segment polyline whose two inner points are the endpoints pushed
 * sideways by Displacement along the unit perpendicular of the start-to-end line. Caps are drawn
 * at both ends, angled along the outer segments, followed by the text. MiddlePoint is kept on the
 * midpoint of the inner segment whenever an endpoint or the displacement changes. Setting
 * MiddleControlPoint turns a dragged position back into a displacement.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.AssociationRole.
    /// </summary>
    [StoredClass("Uml.AssociationRole")]
    public class UmlAssociationRole : TextConnectionBase, ISupportCaps
    {
        [AutomatedProperty(IsNotNull = true), Styled(typeof(ISupportCaps))]
        [UpdatesVisuals]
        public LineCap StartCap
        {
            get => (LineCap)GetValue(StartCapPropertyKey);
            set => SetValue(StartCapPropertyKey,value);
        }

        [AutomatedProperty(IsNotNull = true), Styled(typeof(ISupportCaps))]
        [UpdatesVisuals]
        public LineCap EndCap
        {
            get => (LineCap)GetValue(EndCapPropertyKey);
            set => SetValue(EndCapPropertyKey,value);
        }

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public double Displacement
        {
            get => (double)GetValue(DisplacementPropertyKey);
            set => SetValue(DisplacementPropertyKey,value);
        }

        protected Vector2D PerVector
        {
            get
            {
                // Coincident endpoints have no perpendicular, so a zero vector is returned and
                // both control points fall onto the endpoints.
                Vector2D delta = EndPoint - StartPoint;
                if (delta.Length < 1e-9)
                    return Vector2D.Empty;
                // E.g. endpoints (0,0) and (10,0) give a unit vector along the y axis, so
                // Displacement 20 moves both control points 20 units off the line.
                return delta.Rotate(Math.PI/2).GetNormalized();
            }
        }

        protected Vector2D ControlPoint1 => StartPoint + PerVector * Displacement;

        protected Vector2D ControlPoint2 => EndPoint + PerVector * Displacement;

        public static readonly AutomatedPropertyKey StartCapPropertyKey = new(LineCap.Empty);
        public static readonly AutomatedPropertyKey EndCapPropertyKey = new(LineCap.Arrow4);
        public static readonly AutomatedPropertyKey DisplacementPropertyKey = new(20.0);

        public Vector2D MiddleControlPoint
        {
            get => (StartPoint + EndPoint) / 2 + PerVector * Displacement;
            set
            {
                Vector2D perVector = PerVector;
                // The change is ignored for coincident endpoints, because there is no direction to
                // project onto.
                if (perVector.Length < 1e-9)
                    return;
                // Only the projection of the offset from StartPoint onto the unit perpendicular is
                // kept, so the part along the line is dropped and the handle snaps back over the
                // line's midpoint.
                Displacement = Vector2D.DotProduct(value - StartPoint, perVector);
            }
        }

        public override Rectangle2D GetBoundingBox()
        {
            // Both control points are included because the drawn polyline reaches out to them,
            // beyond the endpoints.
            return GeometryUtilities.CalculateBounds(new[] { StartPoint, ControlPoint1, ControlPoint2, EndPoint });
        }

        public void CalculateMiddlePoint()
        {
            // Both control points are shifted by the same amount, so this equals the midpoint of
            // the endpoints moved by the displacement, the same point MiddleControlPoint returns.
            MiddlePoint = (ControlPoint1 + ControlPoint2) / 2;
        }

        private double GetStartAngle()
        {
            // Direction from the first control point to the start, in degrees, so the start cap
            // lines up with the first segment.
            return GeometryUtilities.ConvertToDegrees((StartPoint - ControlPoint1).Angle);
        }

        private double GetEndAngle()
        {
            // Direction from the second control point to the end, so the end cap lines up with the
            // last segment.
            return GeometryUtilities.ConvertToDegrees((EndPoint - ControlPoint2).Angle);
        }

        private DrawingPathGeometry GetGeometry()
        {
            DrawingPathGeometry geometry = new(StartPoint, false);
            geometry.AddPolyLine(ControlPoint1, ControlPoint2, EndPoint);
            return geometry;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawGeometry(GetGeometry(), null, this.GetPen());
            this.DrawLineCap(context, StartCap, StartPoint, GetStartAngle());
            this.DrawLineCap(context, EndCap, EndPoint, GetEndAngle());
            this.DrawText(context);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // MiddlePoint is recomputed before the base method runs, so it is already current
            // during base handling of the change.
            if (propertyName is ("StartPoint" or "EndPoint" or "Displacement"))
            {
                CalculateMiddlePoint();
            }
            base.OnPropertyChanged(propertyName);
        }
    }
}
