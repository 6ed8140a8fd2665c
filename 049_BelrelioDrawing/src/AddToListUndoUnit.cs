using System.Collections;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Akce pro pridani prvku do seznamu
    /// </summary>
    public class AddToListUndoUnit : UndoUnit
    {
        /// <summary>
        /// Undo removes by position, not by value, so the list must have the same order at undo
        /// time as after the add.
        /// </summary>
        object target;
        IList list;
        int position;

        /// <summary>
        /// Vytvori novou akci pro pridani prvku do seznamu
        /// </summary>
        /// <param name="target">Prvek, ktery se prida do seznamu</param>
        /// <param name="list">Seznam</param>
        /// <param name="position">Pozice prvku</param>
        public AddToListUndoUnit(object target, IList list, int position)
        {
            this.target = target;
            this.list = list;
            this.position = position;
        }

        /// <summary>
        /// Proved vraceni akce
        /// </summary>
        public override void Undo()
        {
            // Assumes the item still sits at position; if other edits shifted the list, a
            // different item is removed.
            list.RemoveAt(position);
        }

        /// <summary>
        /// Proved opakovani akce
        /// </summary>
        public override void Redo()
        {
            // Redo reinserts at the same index, so positions after it must match those at undo
            // time.
            list.Insert(position, target);
        }
    }
}
