/*
 * Answers false to every CanBeChildOf query for a Page, whatever other element is passed.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(Page))]
public class PageDesignTimeBehaviour : DesignTimeBehaviour<Page>
{
    public override bool CanBeChildOf(Page element, object childElement)
    {
        return false;
    }
}
