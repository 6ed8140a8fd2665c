using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// How an element's children take part in layout.
    /// </summary>
    public enum LayoutElementGroupKind
    {
        Composite,
        /// <summary>
        /// Множество элементов, учитываемых как совокупность
        /// </summary>
        Whole,
        Single
    }
}
