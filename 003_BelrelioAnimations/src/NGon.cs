/*
 * Builds a regular polygon from NGonBase's vertex points, one per side in rising angle, and
 * converts the list to path geometry; the vertices already include Location.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Collections.Generic;

namespace Belrelio.Animations
{
    [StoredClass("Animations.NGon")]
    public class NGon : NGonBase
    {

        private List<Vector2D> GetPoints()
        {
            var points = new List<Vector2D>();
            for (int i = 0; i < Sides; i++)
            {
                points.Add(GetVertexPoint(i));
            }
            return points;
        }

        protected override Belrelio.Drawing.DrawingGeometry CreateGeometryCore(Belrelio.Drawing.ElementUpdateArgs args)
        {
            return DrawingPathUtilities.ConvertPolygonToPath(GetPoints());
        }
    }
}
