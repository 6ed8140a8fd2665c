/*
 * Binds the base in-place editor provider to Element without adding anything.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [InplaceEditorProvider(typeof(Element))]
  public class DefaultInplaceEditorProvider : InplaceEditorProvider<Element>
  {
  }
}
