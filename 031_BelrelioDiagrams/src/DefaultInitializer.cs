using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents initializer for <see cref="Element"/>.
    /// </summary>
    [Initializer(typeof(Element))]
    public class DefaultInitializer : Initializer<Element>
    {
        /// <summary>
        /// Create <see cref="DefaultInitializer"/>.
        /// </summary>
        public DefaultInitializer()
        {
        }
    }
}
