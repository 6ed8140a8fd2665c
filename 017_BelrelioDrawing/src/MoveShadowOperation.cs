/*
 * Drags the drop shadow of the selected elements. At the start it turns shadow casting on and
 * records the current offset. Each move sets the offset to that start offset plus the pointer
 * travel converted to model size. End commits the transaction and cancel rolls it back. A click
 * without a drag only selects the outermost element under the pointer.
 */
using System;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class MoveShadowOperation : OperationHandle
    {
        private IDrawingElement toSelect;
        private Vector2D startOffset;

        private SelectionProperty<bool> castShadowProperty;
        private SelectionProperty<Vector2D> offsetShadowProperty;

        public MoveShadowOperation(IContainer container,
                                      SelectionProperty<bool> castShadowProperty, SelectionProperty<Vector2D> offsetShadowProperty,
                                      IDrawingElement toSelect = null)
            : base(container)
        {
            this.toSelect = toSelect;
            this.castShadowProperty = castShadowProperty;
            this.offsetShadowProperty = offsetShadowProperty;
        }

        /// <summary>
        /// Here content manipulation starts before the transaction. Shadow casting is switched on
        /// inside the transaction, before BeginOperation.
        /// </summary>
        protected override void OnStartOperation(MouseData data)
        {       
            if (this.toSelect != null && !this.SelectionService.Selection.Contains(this.toSelect))
            {
                this.SelectionService.Select(this.toSelect, SelectionMode.Replace);
            }

            this.ViewModel.StartContentManipulation();
            this.ChangeTracker.BeginTransaction();
            if (this.castShadowProperty.IsEnabled)
                this.castShadowProperty.Value = true;
            // When the offset is not defined, the drag starts from Vector2D.Empty.
            if (this.offsetShadowProperty.IsDefined)
                this.startOffset = this.offsetShadowProperty.Value;
            else
                this.startOffset = Vector2D.Empty;
            this.ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            // The offset is measured from the press point each time, not added up step by step.
            // With a start offset of (5,5) and pointer travel that SizeToModel turns into (10,0),
            // this move sets (15,5).
            var newOffset = this.startOffset + this.ViewModel.SizeToModel(data.Position - this.StartPoint);
            // A disabled offset property is never written during the drag.
            if(this.offsetShadowProperty.IsEnabled)
                this.offsetShadowProperty.Value = newOffset;
        }

        protected override void OnEndOperation(MouseData data)
        {
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.CommitTransaction();
            this.ViewModel.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.RollbackTransaction();
            this.ViewModel.EndContentManipulation();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }

        protected override void OnClick(MouseData data)
        {
            var element = this.ViewModel.HitTest(this.ViewModel.ToModel(data.Position)).Outward();
            if (element != null)
            {
                this.SelectionService.Select(element, SelectionMode.Replace);
            }
        }
    }
}
