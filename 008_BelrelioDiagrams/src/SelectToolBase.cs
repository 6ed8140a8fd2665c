/*
 * Adds diagram-specific selection handling to SelectToolCore. It resolves the
 * SelectionBehaviourService once at construction. Moves go through that service's selection
 * element inside a single change-tracker transaction. Context menus show smart tags for the
 * primary selection. The service's adorner is used as the tool's adorner group.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Design;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    public abstract class SelectToolBase : SelectToolCore
    {
        public SelectToolBase(IContainer container) :
            base(container)
        {
            // Resolved once, so the tool keeps the same service instance for its lifetime.
            SelectionBehaviourService = container.Resolve<SelectionBehaviourService>();
        }

        public SelectionBehaviourService SelectionBehaviourService { get; }

        protected override Handle GetMoveSelectionOperationHandle(bool createCopy, SelectAction toSelectAction, IDrawingElement toSelect, MoveAsix moveAsix)
        {
            return new MoveSelectionOperation(Container, createCopy, toSelectAction, toSelect, moveAsix);
        }

        protected override void MoveSelection(Vector2D delta)
        {
            // The transaction groups the whole move into one tracked change.
            ChangeTracker.BeginTransaction();
            var selectionElement = SelectionBehaviourService.SelectionElement;
            // The move behaviour is resolved for the combined selection element, not for each
            // selected item.
            var moveBehaviour = Container.Resolve<IMoveBehaviour>(selectionElement);
            // StartTransform, Move and EndTransform must run in this order for the behaviour to
            // apply the delta.
            moveBehaviour.StartTransform();
            moveBehaviour.Move(delta);
            moveBehaviour.EndTransform();
            ChangeTracker.CommitTransaction();
        }

        protected override void ShowContextMenu(MouseData data)
        {
            var smartTagExecutor = Container.Resolve<ISmartTagExecutor>();
            var smartTags = new List<SmartTagItem>();
            // Smart tags are gathered only when the primary selection is a drawing element.
            // Otherwise the popup is still shown, with an empty list.
            if (SelectionService.PrimarySelection is IDrawingElement primaryElement)
                Container.Resolve<ISmartTagsProvider>(primaryElement).GetSmartTags(smartTags);

            smartTagExecutor.ShowSmartTagsPopup(smartTags, data.Position);
        }

        /// <summary>
        /// Selection handles come from the shared selection behaviour's adorner.
        /// </summary>
        protected override Adorner AdornerGroup => SelectionBehaviourService.SelectionAdorner;
    }
}
