/*
 * Selection base that routes moving, the context menu and adorners through
 * SelectionBehaviourService and container-resolved services. Drags that move the selection use
 * MoveSelectionOperation. Direct moves go through the IMoveBehaviour resolved for the combined
 * selection element, and the context menu lists the smart tags of the primary selection. Adorners
 * shown while this tool is active are the service's selection adorner.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    public abstract class SelectToolBase : SelectToolCore
    {
        public SelectToolBase(IContainer container)
            : base(container)
        {
            SelectionBehaviourService = container.Resolve<SelectionBehaviourService>();
        }

        public SelectionBehaviourService SelectionBehaviourService { get; }

        protected override Handle GetMoveSelectionOperationHandle(bool createCopy, SelectAction toSelectAction, IDrawingElement toSelect, MoveAsix moveAsix)
        {
            return new MoveSelectionOperation(Container, createCopy, toSelectAction, toSelect, moveAsix);
        }

        /// <summary>
        /// Moves the whole selection by delta, wrapping Start, Move and End in one transaction so
        /// the move undoes as a single step.
        /// </summary>
        protected override void MoveSelection(Vector2D delta)
        {
            ChangeTracker.BeginTransaction();
            var selectionElement = SelectionBehaviourService.SelectionElement;
            // The behaviour is resolved for the combined selection element, so multi-element
            // selections move as one.
            var behaviour = Container.Resolve<IMoveBehaviour>(selectionElement);
            behaviour.StartTransform();
            behaviour.Move(delta);
            behaviour.EndTransform();
            ChangeTracker.CommitTransaction();
        }

        protected override void ShowContextMenu(MouseData data)
        {
            var executor = Container.Resolve<ISmartTagExecutor>();
            var items = new List<SmartTagItem>();

            // With no primary selection, or one that is not a drawing element, the popup still
            // opens with an empty item list.
            var current = this.SelectionService.PrimarySelection as IDrawingElement;
            if (current != null)
            {
                var provider = Container.Resolve<ISmartTagsProvider>(current);
                provider.GetSmartTags(items);
            }

            executor.ShowSmartTagsPopup(items, data.Position);
        }

        /// <summary>
        /// ShadowTool's shadow-offset tool also draws the selection frame itself and does not
        /// inherit this adorner.
        /// </summary>
        protected override Adorner AdornerGroup => SelectionBehaviourService.SelectionAdorner;
    }
}
