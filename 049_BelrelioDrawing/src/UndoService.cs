using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Sluzba pro zpracovani akci a jejich vraceni
    /// </summary>
    public sealed class UndoService
    {
        /// <summary>
        /// Units up to Position are done; those after it can be redone.
        /// </summary>
        UndoUnitCollection units = new UndoUnitCollection();
        List<GroupUndoUnit> transactions = new List<GroupUndoUnit>();

        /// <summary>
        /// Vytvori novou instanci tridy UndoService
        /// </summary>
        public UndoService()
        {
            // -1 means no unit is done yet, and a new document with no units counts as unmodified.
            ModifiedPosition = -1;
            Position = -1;
        }

        #region Properties

        private UndoUnitCollection Units
        {
            get { return units; }
        }

        private List<GroupUndoUnit> Transactions
        {
            get { return transactions; }
        }

        /// <summary>
        /// Pozice posledni akce v poli undo akci
        /// </summary>
        public int Position
        {
            get;
            private set;
        }

        /// <summary>
        /// Pozice posledni akce, pri ktere se ulozil stav dokumentu
        /// </summary>
        public int ModifiedPosition
        {
            get;
            private set;
        }

        /// <summary>
        /// Urci, zda se jeste nenachazi nektera akce v transakci
        /// </summary>
        internal bool InTransaction
        {
            get
            {
                return transactions.Count > 0;
            }
        }
        #endregion

        /// <summary>
        /// Prida do zasobniku akci dalsi UndoUnit
        /// </summary>
        /// <param name="unit">Akce, ktera se ma pridat</param>
        public void Add(UndoUnit unit)
        {
            // Inside a transaction, units go into the innermost group instead of the history.
            if (Transactions.Count > 0)
            {
                Transactions[Transactions.Count - 1].Units.Add(unit);
                return;
            }

            // A new unit after undo drops the redo tail; e.g. 5 units at Position 2 leaves 3
            // before the add.
            if (Position != Units.Count - 1)
            {
                // The saved state lies in the dropped tail and can no longer be reached.
                if (ModifiedPosition > Position)
                    ModifiedPosition = -2;
                Units.RemoveRange(Position + 1, Units.Count - Position - 1);   
            }

            Units.Add(unit);
            Position = Units.Count - 1;
        }

        /// <summary>
        /// Vraceni akce
        /// </summary>
        public void Undo()
        {
            if (!CanUndo())
                throw new InvalidOperationException();
            // Undoes the current unit, then moves Position back one step.
            Units[Position--].Undo();
        }

        /// <summary>
        /// Opakovani akce
        /// </summary>
        public void Redo()
        {
            if (!CanRedo())
                throw new InvalidOperationException();
            Units[++Position].Redo();
        }

        /// <summary>
        /// Mohu se vratit
        /// </summary>
        public bool CanUndo()
        {
            // Undo and redo are blocked while any transaction is open.
            return Position != -1 && Transactions.Count == 0;
        }

        /// <summary>
        /// Mohu opakovat
        /// </summary>
        public bool CanRedo()
        {
            return Position != Units.Count - 1 && Transactions.Count == 0;
        }

        /// <summary>
        /// Je dokument modifikovan od posledni ulozene pozice
        /// </summary>
        public bool IsModified
        {
            get
            {
                // Compares positions only, so undoing back to the saved position counts as
                // unmodified.
                return (ModifiedPosition != Position);
            }
        }

        /// <summary>
        /// Tento stav je ulozen
        /// </summary>
        public void MarkSaved()
        {
            ModifiedPosition = Position;
        }

        /// <summary>
        /// Zacatek transakce
        /// </summary>
        public void BeginTransaction()
        {
            // Transactions nest; each Begin needs a matching Commit or Rollback.
            Transactions.Add(new GroupUndoUnit());
        }

        /// <summary>
        /// Dotvrzeni transakce
        /// </summary>
        public void Commit()
        {
            // The closed group is added to the next outer transaction, or to the history; empty
            // groups are dropped.
            if (Transactions.Count > 0)
            {
                GroupUndoUnit item = Transactions[Transactions.Count - 1];
                Transactions.Remove(item);
                if (item.Units.Count > 0)
                    Add(item);
            }
            else
                throw new InvalidOperationException();
        }

        /// <summary>
        /// Navraceni transakce
        /// </summary>
        public void Rollback()
        {
            // Rolls back the innermost group's units before discarding it; it never reaches the
            // history.
            if (Transactions.Count > 0)
            {
                GroupUndoUnit item = Transactions[Transactions.Count - 1];
                item.Undo();
                Transactions.Remove(item);
            }
            else
                throw new InvalidOperationException();
        }
    }
}
