/*
 * Binds a stateless picture-insertion implementation to Page, adding no members of its own.
 */
using System.Windows;
using System.Windows.Media;
using Canvas = Belrelio.Drawing.Canvas;

using Belrelio.InternalUtilities;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Diagrams
{
  [InsertPicture(typeof(Page))]
  public class PageInsertPicture : StatelessImplementation, IInsertPicture
  { }
}
