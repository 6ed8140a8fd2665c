/*
 * Binds the base context tools provider to Element, with nothing added.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [ContextToolsProvider(typeof(Element))]
  public class DefaultContextRibbonProvider : ContextToolsProvider<Element>
  { }
}
