/*
 * Supplies PictureBlockUIModel through the SubModelSource base, with no extra setup in its
 * constructor.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Belrelio.Drawing.UI.Models;

namespace Belrelio.Diagrams
{
	public class PictureBlockUIModelSource : SubModelSource<PictureBlockUIModel>
	{
		public PictureBlockUIModelSource()
		{
		}
	}
}
