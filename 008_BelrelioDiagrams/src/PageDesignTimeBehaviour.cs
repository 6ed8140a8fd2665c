/*
 * Makes CanBeChildOf return false for every page and candidate child.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[DesignTimeBehaviour(typeof(Page))]
	public class PageDesignTimeBehaviour : DesignTimeBehaviour<Page>
	{
		public override bool CanBeChildOf(Page element, object childElement)
		{
			return false;
		}
	}
}
