/*
 * Reshapes one cubic segment by dragging a spot on it, or inserts a point there on a click. At
 * start it records the segment's end points and inner control points (a, b, c, d), finds the curve
 * parameter t0 nearest the press, and computes the weights of b and c at t0. Each move restores
 * those start values and shifts b and c so the curve point at t0 follows the pointer.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class MovePathCurveOperation : PathShapeOperationBase
    {
        //======================================================
        //Constructors

        public MovePathCurveOperation(IContainer container, IPathShapePoint point1, IPathShapePoint point2): base(container) {
            this.point1 = point1;
            this.point2 = point2;
            this.shape = point1.Figure.Shape;
        }

        //======================================================
        //State
        
        private IPathShapePoint point1;
        private IPathShapePoint point2;
        private IPathShape shape;
        /// <summary>
        /// t0 is the pressed curve parameter; g and h are the cubic Bernstein weights 3t(1-t)^2 and
        /// 3t^2(1-t) of the inner control points at t0.
        /// </summary>
        private double t0, g, h;
        private Vector2D mouseStartPoint;
        //calculated
        private Vector2D ma,mb,mc,md;
        private Vector2D a,b,c,d;

        private void RecalcAbcd() {
            a = point1.Position;
            b = PathShapeUtilities.GetNextControlPoint(point1);
            c = PathShapeUtilities.GetPreviousControlPoint(point2);
            d = point2.Position;
        }

        private void SaveMouseAbcd() {
            ma = a; mb = b; mc = c; md = d;
        }

        private void LoadMouseAbcd() {
            a = ma; b = mb; c = mc; d = md;
        }

        //======================================================
        //Operation implementation

        protected override void OnStartOperation(MouseData data) {
            RecalcAbcd();
            SaveMouseAbcd();
            mouseStartPoint = shape.ToInternalPoint(ViewModel.ToModel(StartPoint));

            t0 = GeometryUtilities.GetCubicBezierParameter(a, b, c, d, mouseStartPoint);
            // Clamping keeps g and h above zero; at t0 = 0 both would be 0 and the divisions in
            // OnProceedOperation would divide by zero.
            t0 = MathUtilities.Clamp(t0, 0.05, 0.95);
            g = 3 * t0 * (1 - t0) * (1 - t0);
            h = 3 * t0 * t0 * (1 - t0);

            ViewModel.StartContentManipulation();

            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data) {
            LoadMouseAbcd();
            
            Vector2D deltaGen = shape.ToInternalPoint(ViewModel.ToModel(data.Position)) - mouseStartPoint;

            double k = g; double p = h;
            // With k = g and p = h, the divisors are (g²+h²)/g and (g²+h²)/h, so the curve point
            // at t0 moves by g·Δb + h·Δc = deltaGen. Example: t0 = 0.5 gives g = h = 0.375, both
            // divisors 0.75, and each handle moves 4/3 of the pointer delta.
            Vector2D nbN = b + deltaGen/(g + p/k*h); // normalized control point b 
            Vector2D ncN = c + deltaGen/(h + k/p*g); // normalized control point c

            // Offsets are relative to the anchor points, which this operation never moves.
            PathShapeUtilities.ChangeOffset(point1, PathControlPointKind.Next, nbN - a);
            PathShapeUtilities.ChangeOffset(point2, PathControlPointKind.Previous, ncN - d);
        }

        protected override void OnClick(MouseData data) {
            ChangeTracker.BeginTransaction();

            Vector2D p = shape.ToInternalPoint(ViewModel.ToModel(data.Position));
            // The new point goes at point2's index, between the segment's two ends, at the
            // unsnapped click position.
            IPathShapePoint point = PathShapeService.AddPointAt(point2.Figure, p, point2.Figure.Points.IndexOf(point2));
            PathShapeService.SelectPoint(point, false);

            ChangeTracker.CommitTransaction();
        }

        protected override void OnEndOperation(MouseData data) {
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();

            ViewModel.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data) {
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction(); 

            ViewModel.EndContentManipulation();
        }

        public override void DrawOverlay(IDrawingContext context) {}
    }
}
