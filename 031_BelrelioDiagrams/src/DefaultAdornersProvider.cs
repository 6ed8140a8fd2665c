using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents adorners provider for <see cref="Element"/>.
    /// </summary>
    [AdornersProvider(typeof(Element))]
    public class DefaultAdornersProvider : AdornersProvider<Element>
    {
        /// <summary>
        /// Create <see cref="DefaultAdornersProvider"/>.
        /// </summary>
        public DefaultAdornersProvider()
        {
        }
    }
}
