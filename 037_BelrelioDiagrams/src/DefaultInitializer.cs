/*
 * Binds the base initializer, unchanged, to Element.
 */
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [Initializer(typeof(Element))]
  public class DefaultInitializer : Initializer<Element>
  { }
}
