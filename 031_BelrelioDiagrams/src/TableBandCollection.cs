/*
 * A collection of TableBand items bound to the owner passed to its constructor.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class TableBandCollection: OwnedAutomatedCollection<TableBand>
    {
        public TableBandCollection(Automated owner):base(owner)
        {
            
        }
    }
}
