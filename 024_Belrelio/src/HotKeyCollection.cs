/*
 * A named Collection of HotKey items with no added behavior.
 */
using System.Collections.ObjectModel;

namespace Belrelio
{
    public class HotKeyCollection : Collection<HotKey>
    {
    }
}
