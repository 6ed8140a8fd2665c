using System;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет относительный сегмент квадратичной кривой фигуры Visio.
    /// </summary>
    public class VisioRelQuadBezTo: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X конечной точки квадратичной кривой.
        /// </summary>
        public double X { get { return this.GetDouble("X") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y конечной точки квадратичной кривой.
        /// </summary>
        public double Y { get { return this.GetDouble("Y") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X ключевой точки квадратичной кривой.
        /// </summary>
        public double A { get { return this.GetDouble("A") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y ключевой точки квадратичной кривой.
        /// </summary>
        public double B { get { return this.GetDouble("B") ?? 0; } }

        #endregion

        /// <summary>
        /// Квадратичная кривая.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // Missing cells default to 0, so a row lacking A or B draws with its control point at
            // the relative origin on that axis.
            builder.RelQuadBezTo(this.X, this.Y, this.A, this.B);
        }
        public override string ToString()
        {
            // The end point comes first in both the text and the call, then the control point.
            return String.Format("RelQuadBezTo({0:0.###}; {1:0.###}; {2:0.###}; {3:0.###})", X, Y, A, B);
        }
    }
}
