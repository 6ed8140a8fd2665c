/*
 * Bundles several undo units so that they undo and redo together as a single step.
 */
namespace Belrelio.Drawing
{
    public class GroupUndoUnit : UndoUnit
    {
        private UndoUnitCollection units = new UndoUnitCollection();

        public UndoUnitCollection Units
        {
            get
            {
                return this.units;
            }
        }

        public override void Undo()
        {
            // Undo walks backwards so later changes are reverted before the earlier ones they were
            // built on, while redo replays them in their original order.
            for (int index = this.Units.Count - 1; index >= 0; index--)
            {
                this.Units[index].Undo();
            }
        }

        public override void Redo()
        {
            for (int index = 0; index < this.Units.Count; index++)
            {
                this.Units[index].Redo();
            }
        }
    }
}
