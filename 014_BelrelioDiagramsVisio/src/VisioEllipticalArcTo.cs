using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент эллиптической дуги фигуры Visio.
    /// </summary>
    public class VisioEllipticalArcTo: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X ключевой точки дуги.
        /// </summary>
        public double? X { get { return this.GetDouble("X"); } }
        /// <summary>
        /// Получает или задает координату Y ключевой точки дуги.
        /// </summary>
        public double? Y { get { return this.GetDouble("Y"); } }
        /// <summary>
        /// Получает или задает тангенс угла контрольной точки дуги.
        /// </summary>
        public double? A { get { return this.GetDouble("A"); } }
        /// <summary>
        /// Получает или задает косинус угла контрольной точки дуги.
        /// </summary>
        public double? B { get { return this.GetDouble("B"); } }
        /// <summary>
        /// Получает или задает угол контрольной точки дуги.
        /// </summary>
        public double? C { get { return this.GetDouble("C"); } }
        /// <summary>
        /// Получает или задает большой радиус контрольной точки дуги.
        /// </summary>
        public double? D { get { return this.GetDouble("D"); } }

        #endregion
        
        /// <summary>
        /// Эллиптическая дуга.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // All six values are required; if any is missing the segment is silently dropped
            // instead of being drawn with made-up values, so the outline may have a gap.
            if (X.HasValue && Y.HasValue && A.HasValue && B.HasValue && C.HasValue && D.HasValue)
                builder.EllipticalArcTo(X.Value, Y.Value, A.Value, B.Value, C.Value, D.Value);
        }
    }
}
