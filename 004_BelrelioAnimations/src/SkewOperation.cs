/*
 * Skews the transform target along one axis with a drag around a fixed pivot. Each mouse move
 * takes the pointer and pivot into the target's transform space, measures the pointer's angle
 * around the pivot, snaps it and shifts angles above 180 down by a turn. The angle becomes SkewY
 * for a vertical direction and SkewX otherwise, both relative to the current Rotation. Once the
 * pointer has moved, DrawOverlay draws SkewX for a horizontal direction and SkewY otherwise.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class SkewOperation : TransformOperation
    {
        #region Fields

        private Vector2D pivot;
        private Vector2D currentPoint;
        private Vector2D viewPivot;
        private Direction direction;

        #endregion //Fields

        #region Constructors

        public SkewOperation(IContainer container, Vector2D pivot, Direction direction) : base(container)
        {
            this.pivot = pivot;
            this.direction = direction;
        }

        #endregion //Constructors

        #region Properties
        #endregion //Properties

        #region Methods

        #endregion //Methods

        #region Event handlers

        protected override void OnStartOperation(MouseData data)
        {
            base.OnStartOperation(data);

            currentPoint = base.StartPoint;

            viewPivot = base.ViewModel.ToView(pivot);
        }

        protected override void OnProceedOperation(MouseData data)
        {
            //Точка вращения
            var rotPivot = this.TransformService.TransformTarget.ToTransformSpace(pivot);

            //Абсолютный угол поворота.
            var absAngle = base.ViewModel.ToModel(data.Position);
            absAngle = this.TransformService.TransformTarget.ToTransformSpace(absAngle);
            var vec = absAngle - rotPivot;
            var angle = GeometryUtilities.ConvertToDegrees(vec.Angle);
            angle = SnapUtilities.GetSnappedAngle(angle, 1);
            // Angles above 180 are moved down by a full turn, so 270 becomes -90.
            if (angle > 180)
                angle = angle - 360;


            // Vertical skew is the pointer angle minus Rotation; horizontal skew is measured from
            // the axis a quarter turn past Rotation, so Rotation 0 with the pointer at 80 degrees
            // gives SkewX 0 + 90 - 80 = 10.
            if (direction == Direction.Vertical)
                this.TransformService.SkewY = angle - this.TransformService.Rotation;
            else
                this.TransformService.SkewX = this.TransformService.Rotation + 90 - angle;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (base.IsMoved)
            {
                var angle = direction == Direction.Horizontal ? this.TransformService.SkewX : this.TransformService.SkewY;
                //Рисуем линию захвата.
                DrawAngle(context, pivot, angle);
            }
        }
        #endregion Event handlers
    }
}
