using System.Text;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент NURBS фигуры Visio.
    /// </summary>
    public class VisioNurbsTo: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X концевой точки NURBS.
        /// </summary>
        public double? X { get { return this.GetDouble("X"); } }
        /// <summary>
        /// Получает или задает координату Y концевой точки NURBS.
        /// </summary>
        public double? Y { get { return this.GetDouble("Y"); } }
        /// <summary>
        /// Получает или задает порядок NURBS.
        /// </summary>
        public double? A { get { return this.GetDouble("A"); } }
        /// <summary>
        /// Получает или задает тип узла.
        /// </summary>
        public double? B { get { return this.GetDouble("B"); } }
        /// <summary>
        /// Получает или задает вес NURBS.
        /// </summary>
        public double? C { get { return this.GetDouble("C"); } }
        /// <summary>
        /// Получает или задает Х координату контрольных точек.
        /// </summary>
        public double? D { get { return this.GetDouble("D"); } }
        /// <summary>
        /// Получает или задает точку управления NURBS.
        /// </summary>
        public string E { get { return this.GetString("E"); } }

        #endregion

        /// <summary>
        /// NURBS.
        /// </summary>
		public void Build(IVisioGeometryBuilder builder)
        {
            // E is the only string cell and must be non-null along with all six numbers; otherwise
            // no curve is added and the next segment starts from the previous end point.
            if (X.HasValue && Y.HasValue && A.HasValue && B.HasValue && C.HasValue && D.HasValue && E != null)
            {
                // E is passed through unparsed; reading the control points from it is left to the
                // builder.
                builder.NurbsTo(X.Value, Y.Value, A.Value, B.Value, C.Value, D.Value, E);
            }
        }
    }
}
