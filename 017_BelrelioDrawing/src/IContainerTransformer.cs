using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Special interface to move container, which contains children elements.
    /// </summary>
    public interface IContainerTransformer : ITransformer
    {
        /// <summary>
        /// Enumerate children elements.
        /// </summary>
        IEnumerable<IDrawingElement> GetChildren();

        /// <summary>
        /// This function is called during container transformation. That's why children elements logical bounds is't 
        /// updated. This function should recalculate logical bounds for children elements.
        /// </summary>
        void RecalcLogicalBounds();

        /// <summary>
        /// Signals about start of container transformation.
        /// </summary>
        void StartTransform();

        /// <summary>
        /// Signals about end of container transformation.
        /// </summary>
        void EndTransform();
    }
}
