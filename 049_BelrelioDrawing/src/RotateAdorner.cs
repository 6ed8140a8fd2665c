/*
 * A draggable handle that rotates its element about the centre of its bounds. Mouse down opens a
 * change-tracker transaction and an operation, captures the pivot and starts the transform. Each
 * move rotates the element towards the cursor angle, with optional 5° or 45° snapping. Mouse up
 * ends the transform and the operation, then commits the transaction. While the operation is open,
 * the change tracker merges repeated changes to the same property into one start-to-end change.
 * Locked elements get no rotation.
 */
namespace Belrelio.Drawing
{
    using System.Windows;

    public class RotateAdorner : PointAdornerBase
    {
        /// <summary>Rotation pivot.</summary>
        protected Vector2D pivot;

        /// <summary>Value indicating whether mouse is down.</summary>
        protected bool pressed;

        /// <summary>Adorner which shows text with rotation angle.</summary>
        private AdornerControl textHintAdornerControl;

        /// <summary>Initializes a new instance of the <see cref="RotateAdorner"/> class.</summary>
        /// <param name="container">Container.</param>
        /// <param name="element">Drawing element.</param>
        /// <param name="moveBehaviour">Implementation of <see cref="IMoveBehaviour"/> interface.</param>
        public RotateAdorner(IContainer container, IDrawingElement element, IMoveBehaviour moveBehaviour = null)
            : base(container, element, "IsLocked", InvalidateMode.GeometryOnly)
        {
            this.MoveBehaviour = moveBehaviour;
            if (this.MoveBehaviour == null)
            {
                this.MoveBehaviour = Container.Resolve<IMoveBehaviour>(element);
            }

            // The default handle position, given relative to the element's logical bounds with no
            // absolute offset.
            this.RelativePosition = new Vector2D(0.5, 0.25);
            this.AbsolutePositionDisplacement = Vector2D.Empty;
        }

        /// <summary>
        /// A variant placed at relative position (0.5, 0) with a fixed 30-unit offset along Y.
        /// </summary>
        public static RotateAdorner CreateRemoteRotateAdorner(IContainer container, IDrawingElement element, IMoveBehaviour moveBehaviour = null)
        {
            return new RotateAdorner(container, element, moveBehaviour)
            {
                RelativePosition = new Vector2D(0.5, 0.0),
                AbsolutePositionDisplacement = new Vector2D(0.0, -30)
            };
        }

        /// <summary>Gets the implementation of <see cref="IMoveBehaviour"/>.</summary>
        public IMoveBehaviour MoveBehaviour
        {
            get;
            private set;
        }

        /// <summary>Gets the tool tip.</summary>
        public override string ToolTip
        {
            get
            {
                return
                    LocalizationManager.GetString("Tooltip", "RotateAdorner", "Hold Shift: Snap to 5°\nCtrl: Snap to 45°");
            }
        }

        /// <summary>Gets or sets the relative position of the adorner.</summary>
        public Vector2D RelativePosition
        {
            get;
            set;
        }

        /// <summary>Gets or sets the absolute position displacement.</summary>
        public Vector2D AbsolutePositionDisplacement
        {
            get;
            set;
        }

        protected override void UpdateProperties()
        {
            this.IsLocked = this.Element.IsLocked;
            // The handle position is worked out in model coordinates and then converted to view
            // coordinates for display.
            this.Point = this.View.ToView(GetPoint(this.MoveBehaviour.GetLogicalBounds(), this.RelativePosition, this.AbsolutePositionDisplacement));
        }

        /// <summary>Handles mouse down.</summary>
        /// <param name="data">Mouse data.</param>
        public override void MouseDown(MouseData data)
        {
            // The base handler always runs; the lock check only decides whether a rotation starts.
            base.MouseDown(data);

            if (!this.IsLocked)
            {
                this.ChangeTracker.BeginTransaction();
                this.ChangeTracker.BeginOperation();
                this.pressed = true;

                // The pivot is taken once at mouse down, so it stays fixed while the bounds rotate
                // around it.
                this.pivot = this.MoveBehaviour.GetLogicalBounds().GetPoint(new Vector2D(0.5, 0.5));

                this.MoveBehaviour.StartTransform();
                this.textHintAdornerControl = TextHintAdorner.AddControl(this.Container, this.Element, TextHindAdornerKind.Rotation);
            }
        }

        /// <summary>Handles mouse move.</summary>
        /// <param name="data">Mouse data.</param>
        public override void MouseMove(MouseData data)
        {
            if (this.pressed)
            {
                var p = this.View.ToModel(data.Position);
                // The current rotation is read on every move and subtracted from the target angle,
                // so Rotate receives only the remaining change. For example, a current angle of
                // 30° and a target of 45° pass 15°.
                var deltaAngle = this.MoveBehaviour.GetLogicalBounds().Rotation.ConvertToRadians();
                double angle = (this.pivot - p).Angle - (System.Math.PI / 2);
                // Shift is checked first and wins when both keys are held. With Shift, π/36 is 5°,
                // so 47° becomes round(9.4) = 9 steps, which is 45°.
                if (data.ShiftPressed)
                {
                    // round to 5 degrees
                    angle = System.Math.PI / 36 * System.Math.Round(angle / (System.Math.PI / 36));
                }
                else if (data.CtrlPressed)
                {
                    // round to 45 degrees
                    angle = System.Math.PI / 4 * System.Math.Round(angle / (System.Math.PI / 4));
                }
                
                this.MoveBehaviour.Rotate(this.pivot, angle - deltaAngle);
            }
        }

        /// <summary>Handles mouse up.</summary>
        /// <param name="data">Mouse data.</param>
        public override void MouseUp(MouseData data)
        {
            base.MouseUp(data);

            if (this.pressed)
            {
                // EndOperation must come before CommitTransaction so the merged property changes
                // are added inside the transaction before it closes. The change tracker's state
                // event also stays silent until both are finished.
                TextHintAdorner.RemoveContrtol(this.Container, this.textHintAdornerControl);
                this.pressed = false;
                this.MoveBehaviour.EndTransform();
                this.ChangeTracker.EndOperation();
                this.ChangeTracker.CommitTransaction();
            }
        }

        public override Style GetControlStyle()
        {
            return AdornerStyles.Rotate;
        }

        protected override Style GetCursorStyle()
        {
            return CursorStyles.Rotate;
        }
    }
}
