namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Эллиптический порт
    /// Эллиптические проты - порты соединений, которые указывают
    /// эллиптический фигуры.
    /// Соединения присоеденяются к эллиптическим прртам через конец или
    /// начало соединения.
    /// </summary>
    public class EllipseFigurePort : FigurePort
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner">Владелец</param>
        /// <param name="id">Уникуальный идентификатор</param>
        /// <param name="getBounds">Ограничения порта</param>
        /// <param name="getMargins">Отступы порта</param>
        public EllipseFigurePort(IConnectable owner, string id, System.Func<LogicalBounds> getBounds, System.Func<Margins> getMargins = null)
            : base(owner, id, getBounds, getMargins)
        {
        }

        /// <summary>
        /// Метод для проверки того, попадает ли точка в эллиптический порт
        /// </summary>
        /// <param name="point">Точка на холсте</param>
        /// <param name="delta">Нечуствительность порта</param>
        /// <returns>Попадание или непопадание</returns>
        public override bool HitTest(Vector2D point, double delta)
        {
            // A negative delta margin enlarges the bounds, so hits within delta of the edge still
            // count.
            var bounds = MarginsHelper.ApplyMargins(this.Bounds, this.Margins + new Margins(-delta));
            // For very small areas the ellipse test is replaced by a plain bounds check.
            if (bounds.Square < 1.0)
                return bounds.Contains(point);
            return GeometryUtilities.EllipseContains(bounds.GetCenter(), bounds.Size / 2,
                GeometryUtilities.ConvertToRadians(bounds.Rotation), point);
        }

        /// <summary>
        /// Функция для работы обходчика портов
        /// </summary>
        /// <param name="visitor">Обходчик портов</param>
        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
