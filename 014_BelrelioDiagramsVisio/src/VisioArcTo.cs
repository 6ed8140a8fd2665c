using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент дуги фигуры Visio.
    /// </summary>
    public class VisioArcTo: VisioElement, IVisioSegment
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
        /// Получает или задает ключевую точку дуги.
        /// </summary>
        public double? A { get { return this.GetDouble("A"); } }

        #endregion
        
        /// <summary>
        /// Дуга.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // The arc is emitted only when X, Y and A are all present; a row missing any of them
            // adds nothing, and the builder's current point stays where the previous segment left
            // it.
            if (X.HasValue && Y.HasValue && A.HasValue)
                builder.ArcTo(X.Value, Y.Value, A.Value);
        }
    }
}
