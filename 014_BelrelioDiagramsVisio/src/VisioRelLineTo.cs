using System;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет относительный сегмент прямой фигуры Visio.
    /// </summary>
    public class VisioRelLineTo: VisioElement, IVisioSegment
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
            // Missing X or Y is taken as 0 and the row is still drawn; how the values are related
            // to the shape is up to the builder.
            builder.RelLineTo(this.X, this.Y);
        }
        public override string ToString()
        {
            // At most three decimals, e.g. 0.5 shows as 0.5 and 1/3 as 0.333.
            return String.Format("RelLineTo({0:0.###}; {1:0.###})", X, Y);
        }
    }
}
