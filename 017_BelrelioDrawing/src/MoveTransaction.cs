/*
 * Moves one element with snapping. Start records the pointer position and the element's snap
 * bounds, suspends layout, starts the transform and opens a snap session against the other
 * elements. Each Move snaps the remaining offset and moves the element along the allowed axes. End
 * finishes the transform and resumes layout, so every Start needs a matching End.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
    public class MoveTransaction
    {
        private readonly IDrawingElement element;
        private readonly IEnumerable<IDrawingElement> allElements;
        private readonly IContainer container;
        private readonly double sensitivity;
        private readonly MoveAsix moveAsix;

        private readonly IMoveBehaviour moveBehaviour;
        private readonly ISnapLinesProvider snapLinesProvider;
        private readonly ISnapService snapService;
        private readonly DrawingViewModel view;
        private readonly ILayoutService layoutSerice;

        private Vector2D startMousePosition;
        private Rectangle2D startBounds;
        private bool isMoving;
        private SnapData snapData;
        /// <summary>
        /// Per-axis multiplier applied to each snapped offset. The constructor zeroes the locked
        /// axis, so X gives (1,0) and Y gives (0,1).
        /// </summary>
        private Vector2D moveAxisK = new Vector2D(1, 1);

        public MoveTransaction(IDrawingElement element,
                               IContainer container,
                               IEnumerable<IDrawingElement> allElements,
                               double sensitivity = 0, MoveAsix moveAsix = MoveAsix.Both)
        {
            this.sensitivity = sensitivity;
            this.moveAsix = moveAsix;
            this.container = container;
            this.element = element;
            this.allElements = allElements;

            this.moveBehaviour = container.Resolve<IMoveBehaviour>(element);
            this.snapLinesProvider = container.Resolve<ISnapLinesProvider>(element);

            this.view = container.Resolve<IViewService>().ViewModel;

            this.snapService = container.Resolve<ISnapService>();
            this.layoutSerice = container.Resolve<ILayoutService>();

            if (moveAsix == MoveAsix.X)
                this.moveAxisK.Y = 0;
            else if (moveAsix == MoveAsix.Y)
                this.moveAxisK.X = 0;
        }

        public void Start(Vector2D mousePosition)
        {
            this.startMousePosition = mousePosition;
            var maybeBounds = this.moveBehaviour.GetSnapBoundingBox();
            // Without a snap bounding box, Move never moves the element. Start still suspends
            // layout and starts the transform, so End is still needed.
            this.isMoving = maybeBounds != null;

            if (maybeBounds != null)
            {
                this.startBounds = maybeBounds.Value;
            }

            this.layoutSerice.Suspend();
            this.moveBehaviour.StartTransform();
            this.snapService.NewSnapSession(SnapUtilities.GetOtherElementList(this.container, this.element, this.allElements));
        }

        public void Move(Vector2D mousePosition)
        {
            if (!this.isMoving)
                return;

            // diff is the total pointer travel since Start, and the offset sent for snapping
            // subtracts how far the bounds have already moved. With the pointer 50 units right of
            // its start and the bounds already 40 units right, the snap service gets 10.
            var diff = mousePosition - this.startMousePosition;
            var maybeBounds = this.moveBehaviour.GetSnapBoundingBox();
            // Once Start has found bounds, a missing box during a move raises ArgumentException.
            if (maybeBounds == null)
                throw new ArgumentException("Invalid SnapBoundingBox");

            var elementStartOffset = (maybeBounds.Value.Location - this.startBounds.Location);
            this.snapData = this.snapService.Snap(this.snapLinesProvider.GetSnapLines(), diff - elementStartOffset, this.sensitivity);
            // The axis mask is applied after snapping, so any snapped movement on the locked axis
            // is multiplied by zero.
            this.moveBehaviour.Move(this.snapData.ResultOffset.MultiplyComponents(this.moveAxisK));
        }

        public void End()
        {
            this.moveBehaviour.EndTransform();
            this.layoutSerice.Resume();
        }

        /// <summary>
        /// Draws the position label from the logical bounds, then the snap hints from the last
        /// Move, then the behaviour's own overlay.
        /// </summary>
        public void DrawOverlay(IDrawingContext context)
        {
            AdornerPainter.DrawObjectPosition(context, this.view, this.snapService.DrawingMeasureUnit, this.snapService.Scale, this.moveBehaviour.GetLogicalBounds().GetBoundingBox());
            AdornerPainter.DrawSnapHints(context, this.view, this.snapData);
            this.moveBehaviour.DrawOverlay(context);
        }
    }
}
