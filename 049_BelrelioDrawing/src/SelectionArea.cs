using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Представляет элемент рисунка, задающий область выделения
    /// </summary>
    public class SelectionArea : Automated, IDrawingElement
    {
        #region IDrawingElement Members

        /// <summary>
        /// Получает элемент, содержащий данный элемент в качестве дочернего
        /// </summary>
        public ICompositeDrawingElement Parent
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Получает значение, определяющее, виден данный элемент или нет
        /// </summary>
        public bool IsVisible
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Получает значение, определяющее, заблокирован данный элемент
        /// или нет
        /// </summary>
        public bool IsLocked
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Выполняет отрисовку элемента
        /// </summary>
        /// <param name="context">Контекст отрисовки</param>
        public void Draw(IDrawingContext context)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Занимается обработкой события о необходимости перерисовки элемента
        /// </summary>
        public event EventHandler<InvalidateNotification> Invalidated;

        #endregion

        public static readonly AutomatedPropertyKey LocationPropertyKey =
            new AutomatedPropertyKey(new Vector2D());

        [AutomatedPropertyAttribute]
        public Vector2D Location
        {
            get { return (Vector2D) GetValue(LocationPropertyKey); }
            set { SetValue(LocationPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey SizePropertyKey =
            new AutomatedPropertyKey(new Vector2D());

        /// <summary>
        /// Size components must not be negative, as the attribute declares.
        /// </summary>
        [AutomatedPropertyAttribute]
        [IsNotNegativeVector]
        public Vector2D Size
        {
            get { return (Vector2D) GetValue(SizePropertyKey); }
            set { SetValue(SizePropertyKey, value); }
        }

        public Rectangle2D GetBoundingBox()
        {
            return new Rectangle2D(Location, Size);
        }
    }
}
