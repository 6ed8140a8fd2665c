/*
 * Deletes the outermost element under the pointer on press and on every move, so dragging erases
 * each element it touches. One transaction spans the whole stroke: it opens on pointer-down and
 * commits on pointer-up or cancel.
 */
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
    public class EraserOperation : OperationHandle
    {
        public EraserOperation(IContainer container)
            : base(container)  
        {
        }

        protected override void OnPointerDown(MouseData data)
        {
            this.ChangeTracker.BeginTransaction();
            this.DeleteUnderEraser(data);
        }

        protected override void OnPointerMove(MouseData data)
        {
            this.DeleteUnderEraser(data);
        }

        private void DeleteUnderEraser(MouseData data)
        {
            // The hit test uses model coordinates. An element without a parent is found but left
            // in place.
            var element = this.ViewModel.HitTest(this.ViewModel.ToModel(data.Position)).Outward();
            if (element != null)
            {
                this.SelectionService.Clear();
                if (element.Parent != null)
                {
                    element.Parent.Elements.Remove(element);
                    // After the removal, every element in the tree is told of the deletion through
                    // its IDesignTimeBehaviour.
                    foreach (var item in this.ViewModel.GetRootElement().Elements.GetItemsInTree())
                    {
                        this.Container.Resolve<IDesignTimeBehaviour>(item).OnElementDeleted(element);
                    }
                }
            }
        }

        protected override void OnPointerUp(MouseData data)
        {
            this.ChangeTracker.CommitTransaction();
        }

        /// <summary>
        /// Cancel also commits, so whatever was erased up to that point is kept.
        /// </summary>
        protected override void OnPointerCancel(MouseData data)
        {
            this.ChangeTracker.CommitTransaction();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }
    }
}
