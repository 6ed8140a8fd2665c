using System;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент эллиптической дуги фигуры Visio.
    /// </summary>
    public class VisioRelEllipticalArcTo: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X ключевой точки эллиптической дуги.
        /// </summary>
        public double X { get { return this.GetDouble("X") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y ключевой точки эллиптической дуги.
        /// </summary>
        public double Y { get { return this.GetDouble("Y") ?? 0; } }
        /// <summary>
        /// Получает или задает тангенс отправления угла контрольной точки эллиптической дуги.
        /// </summary>
        public double A { get { return this.GetDouble("A") ?? 0; } }
        /// <summary>
        /// Получает или задает косинус угла контрольной точки эллиптической дуги.
        /// </summary>
        public double B { get { return this.GetDouble("B") ?? 0; } }
        /// <summary>
        /// Получает или задает тангенс угла контрольной точки эллиптической дуги.
        /// </summary>
        public double C { get { return this.GetDouble("C") ?? 0; } }
        /// <summary>
        /// Получает или задает большой радиус контрольной точки эллиптической дуги.
        /// </summary>
        public double D { get { return this.GetDouble("D") ?? 0; } }

        #endregion

        /// <summary>
        /// Эллиптическая дуга.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // Missing cells default to 0; a zero D, the major radius, still reaches the builder,
            // so that case must be handled there.
            builder.RelEllipticalArcTo(this.X, this.Y, this.A, this.B, this.C, this.D);
        }
        public override string ToString()
        {
            // Values are shown to three decimals in X, Y, A, B, C, D order, which is also the
            // builder argument order.
            return String.Format("RelEllipticalArcTo({0:0.###}; {1:0.###}; {2:0.###}; {3:0.###}; {4:0.###}; {5:0.###})", X, Y, A, B, C, D);
        }
    }
}
