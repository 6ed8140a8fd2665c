using System;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет сегмент кубической кривой фигуры Visio.
    /// </summary>
    public class VisioRelCubBezTo: VisioElement, IVisioSegment
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер строки в секции Geometry.
        /// </summary>
        public int Ix { get { return this.GetInt("IX") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X конечной точки кубической кривой.
        /// </summary>
        public double X { get { return this.GetDouble("X") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y конечной точки кубической кривой.
        /// </summary>
        public double Y { get { return this.GetDouble("Y") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X первой ключевой точки кубической кривой.
        /// </summary>
        public double A { get { return this.GetDouble("A") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y первой ключевой точки кубической кривой.
        /// </summary>
        public double B { get { return this.GetDouble("B") ?? 0; } }
        /// <summary>
        /// Получает или задает координату X второй ключевой точки кубической кривой.
        /// </summary>
        public double C { get { return this.GetDouble("C") ?? 0; } }
        /// <summary>
        /// Получает или задает координату Y второй ключевой точки кубической кривой.
        /// </summary>
        public double D { get { return this.GetDouble("D") ?? 0; } }

        #endregion

        /// <summary>
        /// Кубическая кривая.
        /// </summary>
        public void Build(IVisioGeometryBuilder builder)
        {
            // Every missing cell becomes 0; a row with only X and Y set turns into a curve whose
            // control points sit at 0,0. Whatever relative scale applies to these values is up to
            // the builder.
            builder.RelCubBezTo(this.X, this.Y, this.A, this.B, this.C, this.D);
        }
        public override string ToString()
        {
            // The order here is end point first, then the two control points, matching the
            // argument order given to the builder, not the order the curve is drawn in.
            return String.Format("RelCubBezTo({0:0.###}; {1:0.###}; {2:0.###}; {3:0.###}; {4:0.###}; {5:0.###})", X, Y, A, B, C, D);
        }
    }
}
