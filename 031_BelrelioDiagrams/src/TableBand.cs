/*
 * A stored automated object with no members of its own.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diargams.TableBand")]
    public class TableBand : Automated
    {

    }
}
