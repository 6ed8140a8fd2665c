/*
 * Outside adorner that starts a RotateOperation, carrying the move behaviour and the angle snap.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class RotateAdorner : OutsideAdorner
    {
        /// <summary>
        /// Snap step passed to RotateOperation; the constructor defaults it to 0.
        /// </summary>
        double angleSnap;

        public RotateAdorner(IContainer container, IDrawingElement element, IMoveBehaviour moveBehaviour = null, double angleSnap = 0)
            : base(container, element, new Vector2D(1, 0), false, moveBehaviour)
        {
            this.angleSnap = angleSnap;
        }

        protected override OperationHandle CreateOperation()
		{
            // A new operation is created on each call, sharing this adorner's Container,
            // MoveBehaviour and angleSnap.
            return new RotateOperation(Container, MoveBehaviour, angleSnap);
		}

        protected override Color GetColor()
        {
            return Color.FromArgb(255, 175, 0, 184);
        }

        protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
        {
            // The icon radii are half and a third of r, drawn with a white pen.
            AdornerPainter.DrawRotateIcon(context, center, r / 2, r / 3, 90, 40, Pen.White);
        }
    }
}
