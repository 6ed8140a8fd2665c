/*
 * Transforms a free-hand drawing by rewriting its points while tracking logical bounds (location,
 * size, rotation) alongside them. Initialize subscribes to point changes and takes a snapshot of
 * the points and bounds. SetLogicalBounds maps from that snapshot, while Move, Rotate and
 * ApplyAffineTransform work from the current points. Each edit runs in an inner mode that
 * unsubscribes from change events, so the transformer's own updates do not re-snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents tranformer for the <see cref="FreeHand"/>.
    /// </summary>
    [Transformer(typeof(FreeHand))]
    public class FreeHandTransformer : Transformer<FreeHand>
    {
        /// <summary>
        /// Snapshot of the points at the last save; null until the first save, which
        /// GetLogicalBounds forces.
        /// </summary>
        private List<FreeHandPoint> originalPoints;
        private LogicalBounds originalBounds;
        private LogicalBounds logicalBounds;
        /// <summary>
        /// Guards Initialize so the change handler is attached only once.
        /// </summary>
        private bool init;
        /// <summary>
        /// True while the transformer rewrites the points itself.
        /// </summary>
        private bool innerModificationMode;

        /// <summary>
        /// Initializes the transformer
        /// </summary>
        public void Initialize()
        {
            if (init)
                return;
            Element.Points.CollectionChanged += OnPointsOnCollectionChanged;
            SavePointsState();
            init = true;
        }

        private void OnPointsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SavePointsState();
        }

        private void InnerModeOn()
        {
            innerModificationMode = true;
            Element.Points.CollectionChanged -= OnPointsOnCollectionChanged;
        }

        private void InnerModeOff()
        {
            Element.Points.CollectionChanged += OnPointsOnCollectionChanged;
            innerModificationMode = false;
        }

        private void SavePointsState()
        {
            // In inner mode a save is skipped when the point count is unchanged, keeping the
            // pre-edit snapshot; a changed count would break the index-by-index mapping, so the
            // snapshot is replaced.
            if (innerModificationMode && originalPoints.Count == Element.Points.Count)
                return;
            originalPoints = new List<FreeHandPoint>();
            foreach (var p in Element.Points)
                originalPoints.Add(p);
            // The new bounds fit the points at the previous logical rotation, so a rotated drawing
            // keeps its angle; both bounds fields receive the same value.
            originalBounds = logicalBounds = LogicalBounds.BuildLogicalBoundsWithRotation(Element.Points.Select(p => p.Position), GeometryUtilities.ConvertToRadians(logicalBounds.Rotation));
        }

        /// <inheritdoc/>
        public override LogicalBounds GetLogicalBounds()
        {
            if (originalPoints == null)
                SavePointsState();
            return logicalBounds;
        }

        /// <inheritdoc/>
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Inner mode comes first so the save below only re-snapshots on a changed point count
            // and UpdatePoints does not trigger a save.
            InnerModeOn();
            SavePointsState();
            // Maps the snapshot bounds onto the requested bounds, and the result is applied to the
            // snapshot points, not the current ones.
            var transform = LogicalBounds.BuildAffineTransform(originalBounds, newLogicalBounds);
            ApplyAffineTransformToStart(transform, newLogicalBounds.GetBoundingBox());
            logicalBounds = newLogicalBounds;
            InnerModeOff();

        }

        // new position from originalBounds to newBounds
        private void ApplyAffineTransformToStart(AffineTransform transform, Rectangle2D newBounds)
        {
            Vector2D[] points = new Vector2D[Element.Points.Count];
            // Indexes originalPoints with the current count, so the snapshot must hold the same
            // number of points.
            for (int i = 0; i < Element.Points.Count; ++i)
                points[i] = transform.Apply(originalPoints[i].Position);
            Element.UpdatePoints(points, newBounds);
        }

        /// <inheritdoc/>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            InnerModeOn();
            Vector2D[] points = new Vector2D[Element.Points.Count];
            for (int i = 0; i < Element.Points.Count; ++i)
                points[i] = transform.Apply(Element.Points[i].Position);
            // The bounds are transformed with the points rather than rebuilt from them, so their
            // rotation carries over.
            logicalBounds = logicalBounds.ApplyAffineTransform(transform);
            Element.UpdatePoints(points, logicalBounds.GetBoundingBox());
            InnerModeOff();
        }
        
        /// <inheritdoc/>
        public override void Move(Vector2D delta)
        {
            InnerModeOn();
            Vector2D[] points = new Vector2D[Element.Points.Count];
            for (int i = 0; i < Element.Points.Count; ++i)
                points[i] = Element.Points[i].Position + delta;
            // Only the location shifts; e.g. location (10, 10) moved by (5, -2) becomes (15, 8),
            // with size and rotation kept.
            logicalBounds = new LogicalBounds(logicalBounds.Location + delta, logicalBounds.Size, logicalBounds.Rotation);
            Element.UpdatePoints(points, logicalBounds.GetBoundingBox());
            InnerModeOff();
        }

        /// <inheritdoc/>
        public override void Rotate(Vector2D pivot, double angle)
        {
            InnerModeOn();
            Vector2D[] points = new Vector2D[Element.Points.Count];
            for (int i = 0; i < Element.Points.Count; ++i)
                points[i] = Element.Points[i].Position.RotateAt(pivot, angle);
            logicalBounds = logicalBounds.ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
            Element.UpdatePoints(points, logicalBounds.GetBoundingBox());
            InnerModeOff();
        }
    }
}
