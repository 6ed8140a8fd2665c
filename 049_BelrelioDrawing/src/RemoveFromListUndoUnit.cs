/*
 * Undo reinserts the removed item at its recorded index, and Redo removes that index again. Both
 * depend on the list being in the same state as when the item was removed.
 */
using System.Collections;

namespace Belrelio.Drawing
{
	public class RemoveFromListUndoUnit : UndoUnit
	{
		private object target;
		private IList list;
		private int position;
		
		public RemoveFromListUndoUnit(object target, IList list, int position)
		{
			this.target = target;
			this.list = list;
			this.position = position;
		}

		public override void Undo()
		{
			list.Insert(position, target);
		}

		public override void Redo()
		{
			list.RemoveAt(position);
		}
	}
}
