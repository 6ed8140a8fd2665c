/*
 * Moves, rotates and resizes a free-hand element by rewriting all its point positions through
 * UpdatePoints, keeping its logical bounds alongside. Resizing works from a snapshot held in
 * originalPoints and originalBounds. Each SetLogicalBounds maps that snapshot straight to the new
 * bounds instead of transforming the current points again. The snapshot is refreshed when the
 * point collection changes from outside. Inner mode detaches the collection handler so that the
 * transformer's own UpdatePoints calls do not refresh it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Belrelio.Diagrams
{
    using Drawing;

    [Transformer(typeof(FreeHand))]
    public class FreeHandTransformer : Transformer<FreeHand>
    {
        private List<FreeHandPoint> originalPoints;

        private LogicalBounds originalBounds;

        private LogicalBounds logicalBounds;

        private bool init;

        private bool innerModificationMode;

        public void Initialize()
        {
            // The guard keeps a second call from subscribing the handler twice.
            if (this.init)
            {
                return;
            }

            this.Element.Points.CollectionChanged += this.OnPointsOnCollectionChanged;

            this.SavePointsState();

            this.init = true;
        }

        private void OnPointsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SavePointsState();
        }

        private void InnerModeOn()
        {
            this.innerModificationMode = true;
            this.Element.Points.CollectionChanged -= this.OnPointsOnCollectionChanged;
        }

        private void InnerModeOff()
        {
            this.Element.Points.CollectionChanged += this.OnPointsOnCollectionChanged;
            this.innerModificationMode = false;
        }

        private void SavePointsState()
        {
            // In inner mode an unchanged point count keeps the existing snapshot, and a different
            // count forces a new one. Either way, originalPoints afterwards matches the current
            // points by index.
            if (this.innerModificationMode && this.originalPoints.Count == this.Element.Points.Count)
            {
                return;
            }

            this.originalPoints = new List<FreeHandPoint>();
            foreach (var point in this.Element.Points)
            {
                this.originalPoints.Add(point);
            }

            // The bounds are rebuilt around the current positions but keep the rotation of the
            // previous logicalBounds, so a rotated drawing keeps its tilted frame. Both fields get
            // the same value.
            this.originalBounds = this.logicalBounds = LogicalBounds.BuildLogicalBoundsWithRotation(this.Element.Points.Select(p => p.Position), this.logicalBounds.Rotation.ConvertToRadians());
        }

        public override LogicalBounds GetLogicalBounds()
        {
            // This takes the first snapshot lazily when Initialize has not done so yet.
            if (this.originalPoints == null)
            {
                this.SavePointsState();
            }
            return this.logicalBounds;
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            this.InnerModeOn();
            // Because it runs inside inner mode, this keeps the snapshot across repeated calls
            // during one resize, so every step maps from the same originalBounds and points.
            this.SavePointsState();
            var transform = LogicalBounds.BuildAffineTransform(this.originalBounds, newLogicalBounds);
            this.ApplyAffineTransformToStart(transform, newLogicalBounds.GetBoundingBox());
            this.logicalBounds = newLogicalBounds;
            this.InnerModeOff();
        }

        private void ApplyAffineTransformToStart(AffineTransform transform, Rectangle2D newBounds)
        {
            var newPoints = new Vector2D[this.Element.Points.Count];
            for (var i = 0; i < this.Element.Points.Count; i++)
            {
                // Indexing originalPoints up to the current count stays in range because
                // SavePointsState has just matched the two counts.
                newPoints[i] = transform.Apply(this.originalPoints[i].Position);
            }

            this.Element.UpdatePoints(newPoints, newBounds);
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            this.InnerModeOn();

            var newPoints = new Vector2D[this.Element.Points.Count];
            for (var i = 0; i < this.Element.Points.Count; i++)
            {
                newPoints[i] = transform.Apply(this.Element.Points[i].Position);
            }

            // Unlike SetLogicalBounds, this transforms the current points and bounds incrementally
            // and leaves the snapshot as it was.
            this.logicalBounds = this.logicalBounds.ApplyAffineTransform(transform);
            this.Element.UpdatePoints(newPoints, this.logicalBounds.GetBoundingBox());
            this.InnerModeOff();
        }

        public override void Move(Vector2D delta)
        {
            this.InnerModeOn();

            var newPoints = new Vector2D[this.Element.Points.Count];
            for (var i = 0; i < this.Element.Points.Count; i++)
            {
                newPoints[i] = this.Element.Points[i].Position + delta;
            }

            // Moving shifts only Location: a delta of (5, -3) moves bounds at (10, 10) to (15, 7),
            // with size and rotation unchanged.
            this.logicalBounds = new LogicalBounds(this.logicalBounds.Location + delta, this.logicalBounds.Size, this.logicalBounds.Rotation);
            this.Element.UpdatePoints(newPoints, this.logicalBounds.GetBoundingBox());
            this.InnerModeOff();
        }

        public override void Rotate(Vector2D pivot, double angle)
        {
            this.InnerModeOn();

            var newPoints = new Vector2D[this.Element.Points.Count];
            for (var i = 0; i < this.Element.Points.Count; i++)
            {
                newPoints[i] = Vector2D.RotateAt(this.Element.Points[i].Position, pivot, angle);
            }

            // The bounds are rotated by the same pivot and angle as the points, so the two stay
            // aligned.
            this.logicalBounds = this.logicalBounds.ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
            this.Element.UpdatePoints(newPoints, this.logicalBounds.GetBoundingBox());
            this.InnerModeOff();
        }
    }
}
