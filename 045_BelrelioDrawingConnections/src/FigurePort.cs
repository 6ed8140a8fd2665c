using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Фигурный порт
    /// Представлает фигурный порт, с которым будут соединятся соединения,
    /// указывая фигуру, к которой относится порт, вычисляются базовые методы
    /// для соединения.
    /// </summary>
    public abstract class FigurePort : ConnectionPort
    {
        private readonly System.Func<LogicalBounds> getBounds;
        private readonly System.Func<Margins> getMargins;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner">Владелец</param>
        /// <param name="id">Уникальный идентификатор</param>
        /// <param name="getBounds">Метод для получения границ порта</param>
        /// <param name="getMargins">Метод для получения отсутпов</param>
        public FigurePort(IConnectable owner, string id, System.Func<LogicalBounds> getBounds, System.Func<Margins> getMargins = null)
            : base(owner, id, null, ConnectionPortType.Master)
        {
            this.getBounds = getBounds;
            this.getMargins = getMargins;
        }

        /// <summary>
        /// Свойство для доступа к границам порта
        /// </summary>
        public LogicalBounds Bounds
        {
            get
            {
                return this.getBounds();
            }
        }

		protected Margins Margins
		{
			get
			{
				// With no margins delegate the margins are zero on every side.
				return this.getMargins != null ? this.getMargins() : new Margins(0.0);
			}
		}
		
        /// <summary>
        /// Метод не используется
        /// </summary>
        /// <param name="point">Тчока</param>
        /// <returns>null</returns>
        public override ConnectionParameter GetParameter(Vector2D point)
        {
            return null;
        }

        /// <summary>
        /// Метод не используется
        /// </summary>
        /// <param name="desiredListSize">Размер списка</param>
        /// <returns>Список из 1 элемента null</returns>
        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            // Yields a single null whatever the requested size.
            yield return null;
        }

        /// <summary>
        /// Метод возвращает точку присоединения соединения к порту.
        /// </summary>
        /// <param name="parameter">Параметр соединения, 
        /// для которого определяется точка, в данном случае не используется
        /// </param>
        /// <returns>Точка присоединения</returns>
        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            var bounds = this.Bounds;
            // A figure port has no fixed point, so connections aim at the centre of its bounds.
            return bounds.GetCenter();
        }

        /// <summary>
        /// Метод определяет направление соединения
        /// </summary>
        /// <param name="parameter">Параметр соединения, не используется, так как порт
        /// не имеет определенного расположения</param>
        /// <returns>Угол соединений</returns>
        public override double GetDirection(ConnectionParameter parameter)
        {
            return 0;
        }
    }
}
