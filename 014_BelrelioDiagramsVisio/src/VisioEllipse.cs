using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент окружности фигуры Visio.
    /// </summary>
    public class VisioEllipse: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X первой ключевой точки окружности.
        /// </summary>
        public double? X { get { return this.GetDouble("X"); } }
        /// <summary>
        /// Получает или задает координату Y первой ключевой точки окружности.
        /// </summary>
        public double? Y { get { return this.GetDouble("Y"); } }
        /// <summary>
        /// Получает или задает координату X второй ключевой точки окружности.
        /// </summary>
        public double? A { get { return this.GetDouble("A"); } }
        /// <summary>
        /// Получает или задает координату Y второй ключевой точки окружности.
        /// </summary>
        public double? B { get { return this.GetDouble("B"); } }
        /// <summary>
        /// Получает или задает координату X третьей ключевой точки окружности.
        /// </summary>
        public double? C { get { return this.GetDouble("C"); } }
        /// <summary>
        /// Получает или задает координату Y третьей ключевой точки окружности.
        /// </summary>
        public double? D { get { return this.GetDouble("D"); } }

        #endregion
        
        /// <summary>
        /// Окружность.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // All six values must be present; an incomplete row is skipped entirely, because
            // missing values are not defaulted to zero the way the line segments default theirs.
            if (X.HasValue && Y.HasValue && A.HasValue && B.HasValue && C.HasValue && D.HasValue)
                builder.Ellipse(X.Value, Y.Value, A.Value, B.Value, C.Value, D.Value);
        }
    }
}
