/*
 * Keeps undo units in order and adds RemoveRange, which deletes count items starting at index, one
 * at a time.
 */
using System.Collections.ObjectModel;

namespace Belrelio.Drawing
{
    public class UndoUnitCollection : Collection<UndoUnit>
    {
        public void RemoveRange(int index, int count)
        {
            for (int i = index; i < index+ count; i++) {
                base.RemoveAt(index);
            }
        }
    }
}
