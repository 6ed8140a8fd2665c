using System;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет относительный сегмент перехода фигуры Visio.
    /// </summary>
    public class VisioRelMoveTo: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X перехода.
        /// </summary>
        public double X { get { return this.GetDouble("X") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y перехода.
        /// </summary>
        public double Y { get { return this.GetDouble("Y") ?? 0; } }

        #endregion

        /// <summary>
        /// Переход.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // Missing cells become 0, so an empty row moves the pen to the relative origin and
            // does not leave it where it was.
            builder.RelMoveTo(this.X, this.Y);
        }
        public override string ToString()
        {
            // Output uses at most three decimals and the current culture's separator.
            return String.Format("RelMoveTo({0:0.###}; {1:0.###})", X, Y);
        }
    }
}
