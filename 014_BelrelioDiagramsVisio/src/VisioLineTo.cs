using System;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент прямой фигуры Visio.
    /// </summary>
    public class VisioLineTo: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X ключевой точки прямой.
        /// </summary>
        public double X { get { return this.GetDouble("X") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y ключевой точки прямой.
        /// </summary>
        public double Y { get { return this.GetDouble("Y") ?? 0; } }

        #endregion
        
        /// <summary>
        /// Прямая до точки.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // A missing X or Y is taken as 0, so the line still gets drawn, toward the origin on
            // that axis.
            builder.LineTo(this.X, this.Y);
        }
        public override string ToString()
        {
            // The 0.### format keeps at most three decimals, e.g. 1.23456 shows as 1.235 and 2.0
            // as 2.
            return String.Format("LineTo({0:0.###}; {1:0.###})", X, Y);
        }
    }
}
