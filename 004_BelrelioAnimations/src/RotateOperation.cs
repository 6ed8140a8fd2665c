/*
 * Rotates the transform target around a fixed pivot: each mouse move sets Rotation toward the
 * pointer's snapped angle around the pivot, and DrawOverlay shows the current rotation once the
 * pointer has moved.
 */
using System;

using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class RotateOperation : TransformOperation
    {
        #region Fields

        private Vector2D pivot;

        #endregion //Fields

        #region Constructors

        public RotateOperation(IContainer container, Vector2D pivot) : base(container)
        {
            this.pivot = pivot;
        }

        #endregion //Constructors

        #region Properties
        #endregion //Properties

        #region Methods

        #endregion //Methods

        #region Event handlers

        protected override void OnProceedOperation(MouseData data)
        {
            var viewPivot = base.ViewModel.ToView(pivot);
            var rot = this.TransformService.Rotation;
            // Brings the current rotation into 0..360 so it can be compared with the pointer
            // angle; -30 becomes -30 - (-1) * 360 = 330.
            var rotMod = rot - Math.Floor(rot / 360) * 360;

            var delta = data.Position - viewPivot;
            var angle = GeometryUtilities.ConvertToDegrees(delta.Angle);
            var deltaAngle = SnapUtilities.GetSnappedAngle(angle, 1) - rotMod;
            // Keeps the change on the short way round: a raw delta of 350 becomes -10, so the
            // target does not spin nearly a full turn.
            if (Math.Abs(deltaAngle) > 180)
            {
                if (deltaAngle > 0)
                    deltaAngle = deltaAngle - 360;
                else
                    deltaAngle = deltaAngle + 360;
            }

            this.TransformService.Rotation += deltaAngle;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (base.IsMoved)
            {
                //Рисуем линию захвата.

                DrawAngle(context, pivot, this.TransformService.Rotation);
            }
        }
        #endregion Event handlers
    }
}
