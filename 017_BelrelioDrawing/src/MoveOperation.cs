/*
 * Drags one element with snapping. The constructor opens a snap session against the other
 * elements. Start records the pointer and the element's snap box, suspends layout and begins the
 * transform. Each Move turns the absolute pointer position into a snapped offset for the element's
 * move behaviour and refreshes the snap adorners. End hides the adorners, ends the transform and
 * resumes layout.
 */
namespace Belrelio.Drawing
{
    public class MoveOperation
    {
        private readonly double sensitivity;
        private readonly IMoveBehaviour moveBehaviour;
        private readonly ISnapLinesProvider snapLinesProvider;
        private readonly ISnapService snapService;
        private readonly DrawingViewModel view;
        private readonly ILayoutService layoutSerice;
        private readonly SnapAdornerManager snapAdornerManager;
        private Vector2D startMousePosition;
        private Rectangle2D startBounds;
        private bool isMoving;

        public MoveOperation(IDrawingElement element, IContainer container, System.Collections.Generic.IEnumerable<IDrawingElement> allElements, double sensitivity = 0)
        {
            this.sensitivity = sensitivity;
            this.moveBehaviour = container.Resolve<IMoveBehaviour>(element);
            this.snapLinesProvider = container.Resolve<ISnapLinesProvider>(element);
            this.snapAdornerManager = new SnapAdornerManager(container, element);
            this.snapService = container.Resolve<ISnapService>();
            this.snapService.NewSnapSession(SnapUtilities.GetOtherElementList(container, element, allElements));
            this.layoutSerice = container.Resolve<ILayoutService>();
        }

        public void Start(Vector2D mousePosition)
        {
            this.startMousePosition = mousePosition;

            var r = moveBehaviour.GetSnapBoundingBox();

            // Without a snap box the operation stays inert and Move returns at once. End must
            // still run, because layout was suspended regardless.
            this.isMoving = r != null;
            if (r.HasValue)
            {
                this.startBounds = r.Value;
            }

            this.layoutSerice.Suspend();
            moveBehaviour.StartTransform();
        }
        
        public void Move(Vector2D mousePosition)
        {
            if (!this.isMoving)
            {
                return;
            }

            Vector2D delta = mousePosition - this.startMousePosition;

            var r = moveBehaviour.GetSnapBoundingBox();
            if (!r.HasValue)
            {
                // A box that was present at Start but is missing now is treated as an error.
                throw new System.ArgumentException("Invalid SnapBoundingBox");
            }

            // This is how far the element has already moved since Start; subtracting it leaves
            // only the movement still to apply. For example, a pointer delta of (30,0) with the
            // box already moved by (25,0) asks the snap service for (5,0).
            Vector2D offset = r.Value.Location - this.startBounds.Location;

            var snapData = snapService.Snap(snapLinesProvider.GetSnapLines(), (delta - offset), this.sensitivity);

            moveBehaviour.Move(snapData.ResultOffset);
            
            snapAdornerManager.ShowAdorners(snapData);
        }

        public void End()
        {
            snapAdornerManager.HideAdorners();

            moveBehaviour.EndTransform();

            this.layoutSerice.Resume();
        }
    }
}
