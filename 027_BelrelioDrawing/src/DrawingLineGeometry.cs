/*
 * Straight-line geometry defined by a start and an end point. Building it passes the whole line to
 * the builder's line method, and the empty constructor leaves both points at their default.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class DrawingLineGeometry : DrawingGeometry
    {
        public DrawingLineGeometry() { }

        public DrawingLineGeometry(Vector2D startPoint, Vector2D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Vector2D StartPoint { get; set; }
        public Vector2D EndPoint { get; set; }

        public override void Build(DrawingGeometryBuilder builder)
        {
            builder.BuildLineGeomtry(this);
        }
    }
}
