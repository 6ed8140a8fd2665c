using System;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент перехода фигуры Visio.
    /// </summary>
    public class VisioMoveTo: VisioElement, IVisioSegment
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
            // Missing coordinates become 0, so a MoveTo row with no cells starts the next subpath
            // at the local origin.
            builder.MoveTo(this.X, this.Y);
        }
        public override string ToString()
        {
            // Three decimals at most, in the current culture's number format, so the decimal
            // separator may be a comma.
            return String.Format("MoveTo({0:0.###}; {1:0.###})", X, Y);
        }
    }
}
