/*
 * Binds the base adorners provider to Element, with no additions of its own.
 */
using System.Windows;
using Belrelio.Drawing;
using ArrowsStyle = Belrelio.InternalUtilities.ArrowsStyle;
using ArrowHeads = Belrelio.InternalUtilities.ArrowEndings;

namespace Belrelio.Diagrams
{
  [AdornersProvider(typeof(Element))]
  public class DefaultAdornersProvider : AdornersProvider<Element>
  { }
}
