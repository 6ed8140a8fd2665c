/*
 * Base for drag operations that move the current selection. The start handler may first select a
 * clicked element, then opens a snap session and a change transaction, asks the clipboard service
 * to duplicate when a copy is requested, and starts content manipulation. Each mouse move converts
 * the pointer step to model units, snaps the running total against the starting bounds, and passes
 * only the newly needed offset to the subclass's ActualMove. Ending commits the transaction and
 * cancelling rolls it back; both close what the start handler opened, so that handler must run
 * first.
 */
using System;
using System.Collections.Generic;

using Belrelio.Drawing;
using System.Linq;

namespace Belrelio.Animations
{
    public abstract class MoveSelectionOperationBase : OperationHandle
    {
        #region Fields

        /// <summary>
        /// Element to select when the drag starts; when it is null the selection is left as it is
        /// and toSelectAction is ignored.
        /// </summary>
        private IDrawingElement toSelect;
        private SelectAction toSelectAction;
        private bool createCopy;

        private Vector2D currentPoint;
        private Rectangle2D startBounds;
        /// <summary>
        /// Sum of every raw, unsnapped model delta since the start; snapping works on this total,
        /// so snap results do not build on earlier snapped steps.
        /// </summary>
        private Vector2D accumulatedDelta;
        /// <summary>
        /// Sum of the offsets already passed to ActualMove, which tells how far the elements have
        /// actually moved so far.
        /// </summary>
        private Vector2D appliedDelta;
        private SnapData snapData;

        #endregion //Fields

        #region Constructors

        public MoveSelectionOperationBase(IContainer container, bool createCopy = false, SelectAction toSelectAction = SelectAction.AlreadySelected, IDrawingElement toSelect = null) : base(container)
        {
            this.toSelectAction = toSelectAction;
            this.toSelect = toSelect;
            this.createCopy = createCopy;
        }
        #endregion //Constructors

        #region Properties
        #endregion //Properties

        #region Methods

        /// <summary>
        /// Receives only the change since the previous call, not the total offset, so
        /// implementations must move elements by the given amount.
        /// </summary>
        protected abstract void ActualMove(Vector2D effectiveDelta);

        /// <summary>
        /// Drops every element that equals a selected element or passes
        /// DrawingTreeUtilities.IsAncestorOf against one, then drops ISimpleLine elements; the
        /// query is lazy and rescans the selection for each element.
        /// </summary>
        public static IEnumerable<IDrawingElement> GetOtherElementList(IEnumerable<IDrawingElement> selectedElements, IEnumerable<IDrawingElement> allElements)
        {
            //Исключаем выделенные элементы.
            allElements = allElements.Where(e => !selectedElements.Any(e2 => DrawingTreeUtilities.IsAncestorOf(e, e2) || e == e2));


            //Возвращаем все, кроме линий.
            return allElements.Where(e => !(e is ISimpleLine));
        }
        #endregion Methods

        #region Event handlers

        protected override void OnStartOperation(MouseData data)
        {
            //Если объект надо выделить - выделяем его.
            if (toSelect != null)
            {
                // Select replaces the selection unless some ancestor of the element is already
                // selected, which keeps that ancestor selected; SelectByXor toggles the element;
                // any other action leaves the selection alone.
                if (toSelectAction == SelectAction.Select)
                {
                    if (!this.IsParentSelected(toSelect))
                        base.SelectionService.Select(toSelect, SelectionMode.Replace);
                }

                else if (toSelectAction == SelectAction.SelectByXor)
                                    base.SelectionService.Select(toSelect, SelectionMode.Xor);
            }

            // With the dynamic grid on, the snap session gets all other elements on the surface to
            // snap against; otherwise it gets null.
            if (base.SnapService.DynamicGrid)
                base.SnapService.NewSnapSession(GetOtherElementList(base.SelectionService.Selection.OfType<IDrawingElement>(), base.ViewModel.GetElementsOnSurface(true)));
            else
                base.SnapService.NewSnapSession(null);


            //Начинаем запись изменений модели.
            base.ChangeTracker.BeginTransaction();

            //Создаем копию элементов, если требует обработчик.
            if (createCopy)
            {
                // The duplicate is made after BeginTransaction, so it is recorded in the same
                // transaction that end commits or cancel rolls back.
                if (base.ClipboardService.CanCopy())
                {
                    base.ClipboardService.Duplicate(0);
                }
            }

            //Начинаем редактирование контента.
            base.ViewModel.StartContentManipulation();

            //Начинаем запись изменений визульного дерева.
            base.ChangeTracker.BeginOperation();

            currentPoint = base.StartPoint;

            // Bounds are read once, after any duplicate, and every later snap is measured from
            // them rather than from the moving elements.
            startBounds = base.Container.Resolve<TransformService>().FullBoundingBox;

            // Both totals start at zero so the offset arithmetic in OnProceedOperation is measured
            // from startBounds.
            accumulatedDelta = Vector2D.Empty;
            appliedDelta = Vector2D.Empty;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            // Only the pointer step since the previous event is taken, converted from view to
            // model size; currentPoint holds a view position.
            var delta = base.ViewModel.SizeToModel(data.Position - currentPoint);

            // Snaps the total raw drag with a tolerance of 10 view units converted to model size;
            // snapData is kept for DrawOverlay.
            snapData = SnapService.Snap(
                SnapLine.GetStandartSnapLines(startBounds), accumulatedDelta + delta, ViewModel.SizeToModel(10));

            // The offset needed now is the snapped target position minus where the elements
            // already are: start X 100, applied 5 and snapped result 8 give 100 + 8 - 105 = 3.
            Rectangle2D newBounds = new Rectangle2D(startBounds.Location + appliedDelta, startBounds.Size);
            Vector2D appliedOffset = startBounds.Location + snapData.ResultOffset - 
                newBounds.Location;

            this.appliedDelta += appliedOffset;
            this.accumulatedDelta += delta;

            ActualMove(appliedOffset);

            currentPoint = data.Position;
        }

        protected override void OnEndOperation(MouseData data)
        {
            // Closes in the reverse of the start order: the operation opened last ends before the
            // transaction is committed.
            base.ChangeTracker.EndOperation();
            base.ChangeTracker.CommitTransaction();

            //Заканчиваем редактирование контента.
            base.ViewModel.EndContentManipulation();
        }

        /// <summary>
        /// Вызывается при нажатии клавиши Esc, или прерывания операции другим способом.
        /// </summary>
        /// <param name="data"></param>
        protected override void OnCancelOperation(MouseData data)
        {
            // Rolling back discards the transaction opened at the start, which holds the moves and
            // any duplicate.
            base.ChangeTracker.EndOperation();
            base.ChangeTracker.RollbackTransaction();

            //Заканчиваем редактирование контента.
            base.ViewModel.EndContentManipulation();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            AdornerPainter.DrawSnapHints(context, base.ViewModel, snapData);
        }

        /// <summary>
        /// Walks up the parent chain recursively, returning true at the first ancestor found in the
        /// selection and false once a null parent is reached.
        /// </summary>
        private bool IsParentSelected(IDrawingElement element)
        {
            var parent = element.Parent;
            if (parent == null)
                return false;

            if (base.SelectionService.Selection.Contains(parent))
                return true;

            return IsParentSelected(parent);
        }
        #endregion Event handlers
    }
}
