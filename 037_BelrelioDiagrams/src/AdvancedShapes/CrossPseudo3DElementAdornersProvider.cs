/*
 * Provides two draggable handles for the element: one edits RelativeRaysVector and the other edits
 * ActualDepthVector. Each getter builds a point in the element's inner coordinates from the stored
 * value and converts it with ToExternalCoords. Each setter converts back with ToInternalCoords and
 * solves for the stored value, so dragging a handle and reading it again gives the same point.
 */
namespace Belrelio.Diagrams.AdvancedShapes
{
    using System.Collections.Generic;

    using Belrelio.Drawing;

    [AdornersProvider(typeof(CrossPseudo3DElement))]
    public class CrossPseudo3DElementAdornersProvider : AdornersProvider<CrossPseudo3DElement>
    {
        public override void GetAdorners(CrossPseudo3DElement element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.AddAdornerPoint(this, element, GetRaysControlPoint, SetRaysControlPoint, "Location,Size,Rotation,RaysVector,DepthVector");

            adorners.AddAdornerPoint(this, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,RaysVector,DepthVector");
        }

        /// <summary>
        /// Rays are stored as fractions of Size, with Y measured up from the bottom edge: Size
        /// (100, 80) and RelativeRaysVector (0.25, 0.25) give inner point (25, 60).
        /// </summary>
        public Vector2D GetRaysControlPoint(CrossPseudo3DElement element)
        {
            var inner = new Vector2D(element.RelativeRaysVector.X * element.Size.X, element.Size.Y - element.RelativeRaysVector.Y * element.Size.Y);
            return element.ToExternalCoords(inner);
        }

        public void SetRaysControlPoint(CrossPseudo3DElement element, Vector2D value)
        {
            // Below this Square the drag is ignored. Otherwise the setter divides by Size.X and
            // Size.Y, undoing the getter, so (25, 60) becomes (0.25, 0.25) again.
            if (element.Square < 1e-9)
            {
                return;
            }

            var inner = element.ToInternalCoords(value);
            element.RelativeRaysVector = new Vector2D(inner.X / element.Size.X, (element.Size.Y - inner.Y) / element.Size.Y);
        }

        /// <summary>
        /// ActualDepthVector keeps a non-negative X and a non-positive Y, so subtracting its Y
        /// moves the handle down: size (100, 80), rays (0.25, 0.25) and depth (10, -8) give inner
        /// point (65, 28).
        /// </summary>
        public Vector2D GetControlPoint(CrossPseudo3DElement element)
        {
            var inner = new Vector2D(element.Size.X - element.ActualDepthVector.X - element.RelativeRaysVector.X * element.Size.X, - element.ActualDepthVector.Y + element.RelativeRaysVector.Y * element.Size.Y);
            return element.ToExternalCoords(inner);
        }

        public void SetControlPoint(CrossPseudo3DElement element, Vector2D value)
        {
            var inner = element.ToInternalCoords(value);
            var width = element.Size.X;
            var height = element.Size.Y;
            var rayX = element.RelativeRaysVector.X * width;
            var rayY = element.RelativeRaysVector.Y * height;

            // depthX and depthY are the handle's offsets past the rays; tracing inner (65, 28)
            // with the numbers above gives 40 and 32.
            double depthX = System.Math.Max(0, inner.X - element.RelativeRaysVector.X * element.Size.X);
            double depthY = System.Math.Max(0, element.Size.Y - inner.Y - element.RelativeRaysVector.Y * element.Size.Y);

            // Subtracting twice the ray extent and the offset inverts GetControlPoint: (100 - 50 -
            // 40, -(80 - 40 - 32)) = (10, -8). The outer clamps keep X at or above zero and Y at
            // or below zero.
            element.ActualDepthVector = new Vector2D(System.Math.Max(0, width - 2 * rayX - depthX), -System.Math.Max(0, height - 2 * rayY - depthY));
        }
    }
}
