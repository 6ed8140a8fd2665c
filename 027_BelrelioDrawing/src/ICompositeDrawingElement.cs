namespace Belrelio.Drawing
{
    /// <summary>
    /// Композитный объект отрисовки
    /// </summary>
    public interface ICompositeDrawingElement : IDrawingElement
    {
        /// <summary>
        /// Child elements of the composite.
        /// </summary>
        IDrawingElementList Elements { get; }

    }
}
