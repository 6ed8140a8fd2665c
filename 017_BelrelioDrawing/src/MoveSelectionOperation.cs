/*
 * Drags the current selection, optionally after duplicating it. OnStartOperation settles what is
 * selected, opens a transaction and content manipulation, then builds a MoveTransaction over the
 * shared SelectionElement unless it is locked. Each proceed step passes the pointer to it in model
 * space. End or cancel closes the MoveTransaction and then commits or rolls back. While the
 * selection element is locked, moveTransaction stays null and every call on it is skipped.
 */
using System;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class MoveSelectionOperation : OperationHandle
    {
        private IDrawingElement toSelect;
        private MoveAsix moveAxis;
        private SelectAction toSelectAction;
        private bool createCopy;

        private SelectionElement selectionElement;
        private MoveTransaction moveTransaction;

        /// <summary>
        /// toSelect is the element under the press, if any, and toSelectAction decides how it joins
        /// the selection. moveAxis can restrict movement to one axis, or pick the axis from the
        /// first movement with Auto.
        /// </summary>
        public MoveSelectionOperation(IContainer container, bool createCopy = false,
            SelectAction toSelectAction = SelectAction.AlreadySelected,
            IDrawingElement toSelect = null, MoveAsix moveAxis = MoveAsix.Both)
            : base(container)
        {
            this.toSelectAction = toSelectAction;
            this.toSelect = toSelect;
            this.moveAxis = moveAxis;
            this.createCopy = createCopy;
        }

        protected override void OnStartOperation(MouseData data)
        {
            // Auto picks the axis from the first movement. A StartPoint-minus-position difference
            // of (-12, 5) has the larger X part, so movement is locked to X. Equal parts choose Y.
            // The field then keeps X or Y for the rest of this operation.
            if(this.moveAxis == MoveAsix.Auto)
            {
                var diff = this.StartPoint - data.Position;
                if (Math.Abs(diff.X) > Math.Abs(diff.Y))
                    this.moveAxis = MoveAsix.X;
                else
                    this.moveAxis = MoveAsix.Y;
            }

            if (this.toSelect != null)
            {
                switch(this.toSelectAction)
                {
                    case SelectAction.AlreadySelected:
                        // If the element is already selected, or one of its ancestors is, the
                        // existing selection is kept so the drag moves everything in it.
                        if(!this.SelectionService.Selection.Contains(this.toSelect) && !this.IsParentSelected(this.toSelect))
                            this.SelectionService.Select(this.toSelect, SelectionMode.Replace);
                        break;
                    case SelectAction.SelectByXor:
                        // Adds the element to the selection instead of replacing it.
                        this.SelectionService.Select(this.toSelect, SelectionMode.Add);
                        break;
                    // SelectToolCore drags an element that is not selected yet with Select.
                    case SelectAction.Select:
                        this.SelectionService.Select(this.toSelect, SelectionMode.Replace);
                        break;
                    default:
                        break;
                }
            }

            this.ChangeTracker.BeginTransaction();

            // Duplication runs after the selection is settled and after the transaction opens, so
            // it acts on the final selection and falls inside the transaction.
            if (this.createCopy && this.ClipboardService.CanCopy())
            {
                this.ClipboardService.Duplicate(0);
            }

            this.ViewModel.StartContentManipulation();
            this.ChangeTracker.BeginOperation();

            this.selectionElement = this.Container.Resolve<SelectionBehaviourService>().SelectionElement;
            if(!this.selectionElement.IsLocked)
            {
                // Snap sensitivity is ten units converted by SizeToModel. The elements considered
                // for snapping come from GetElementsOnSurface(true).
                this.moveTransaction = new MoveTransaction(
                   this.selectionElement,
                   this.Container,
                   this.ViewModel.GetElementsOnSurface(true),
                   this.ViewModel.SizeToModel(10),
                   this.moveAxis);
                this.moveTransaction.Start(this.ViewModel.ToModel(data.Position));
            }
        }

        protected override void OnProceedOperation(MouseData data)
        {
            this.moveTransaction?.Move(this.ViewModel.ToModel(data.Position));
        }

        protected override void OnEndOperation(MouseData data)
        {
            this.moveTransaction?.End();
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.CommitTransaction();
            this.ViewModel.EndContentManipulation();
        }

        /// <summary>
        /// Same steps as OnEndOperation, except the transaction is rolled back instead of
        /// committed.
        /// </summary>
        protected override void OnCancelOperation(MouseData data)
        {
            this.moveTransaction?.End();
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.RollbackTransaction();
            this.ViewModel.EndContentManipulation();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            this.moveTransaction?.DrawOverlay(context);
        }

        /// <summary>
        /// Walks up the Parent chain and returns true as soon as any ancestor is in the selection.
        /// Reaching a null parent returns false.
        /// </summary>
        private bool IsParentSelected(IDrawingElement element)
        {
            var parent = element.Parent;

            if (parent == null)
                return false;

            if (this.SelectionService.Selection.Contains(parent))
                return true;

            return this.IsParentSelected(parent);
        }
    }
}
