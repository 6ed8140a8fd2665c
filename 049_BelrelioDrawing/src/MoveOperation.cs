/*
 * Drives a snapped drag of one element. The constructor resolves the services and opens a snap
 * session against the other elements. Start records the mouse and bounds origin, each Move snaps
 * and applies only the offset still outstanding, and End hides the snap guides and ends the
 * transform. Start must run before Move, because Move reads the recorded origin.
 */
namespace Belrelio.Drawing
{
    using System.Collections.Generic;

    public class MoveOperation
    {
        private readonly double sensitivity;

        private readonly IMoveBehaviour moveBehaviour;

        private readonly ISnapLinesProvider snapLinesProvider;

        private readonly ISnapService snapService;

        private readonly View view;

        private readonly SnapAdornerManager snapAdornerManager;

        private Vector2D startMousePosition;

        private Rectangle2D startBounds;

        public MoveOperation(IDrawingElement element, IContainer container, IEnumerable<IDrawingElement> allElements, double sensitivity = 0)
        {
            this.sensitivity = sensitivity;

            this.moveBehaviour = container.Resolve<IMoveBehaviour>(element);
            this.snapLinesProvider = container.Resolve<ISnapLinesProvider>(element);
            this.snapAdornerManager = new SnapAdornerManager(container, element);
            this.view = container.Resolve<IViewService>().ViewSurface.View;
            this.snapService = container.Resolve<ISnapService>();
            this.snapService.NewSnapSession(SnapUtilities.GetOtherElementList(container, element, allElements));
        }

        public void Start(Vector2D mousePosition)
        {
            this.startMousePosition = mousePosition;

            this.startBounds = this.moveBehaviour.GetLogicalBounds().GetBoundingBox();
            this.moveBehaviour.StartTransform();
        }

        public void Move(Vector2D mousePosition)
        {
            // Delta is the total mouse travel since Start and displacement is how far the element
            // has already moved, so their difference is the part still to apply. For example, a
            // mouse travel of 30 after the element has moved 20 leaves 10, which the snap service
            // may then adjust.
            var delta = mousePosition - this.startMousePosition;
            var newBounds = this.moveBehaviour.GetLogicalBounds().GetBoundingBox();
            var displacement = newBounds.Location - this.startBounds.Location;
            var snapData = this.snapService.Snap(this.snapLinesProvider.GetSnapLines(), delta - displacement, this.sensitivity);
            this.moveBehaviour.Move(snapData.ResultOffset);
            this.snapAdornerManager.ShowAdorners(snapData);
        }

        public void End()
        {
            // Guides are hidden before the transform ends, so none stay on screen after the drag.
            this.snapAdornerManager.HideAdorners(null);
            this.moveBehaviour.EndTransform();
        }
    }
}
