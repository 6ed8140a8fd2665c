using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// An element collection, which can be only used in <see cref="CompositeElement&lt;T&gt;"/> instances.
    /// </summary>
    public class ElementCollection : DrawingElementCollection<Element>
    {
        /// <summary>
        /// Constructs a new <see cref="ElementCollection"/> instance with the specified owner.
        /// </summary>
        /// <param name="owner"></param>
        public ElementCollection(Automated owner)
            : base(owner)
        {
        }
    }
}
