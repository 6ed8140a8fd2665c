/*
 * Moves, rotates, resizes and transforms a freehand element by rewriting its whole point list. The
 * class keeps a snapshot of the points and of their rotated bounds. SetLogicalBounds maps that
 * snapshot onto the new bounds, so repeated resizes during one drag all start from the same
 * points. Initialize subscribes to point changes, which refresh the snapshot. Each of the
 * transformer's own edits runs in inner mode, which unsubscribes so its writes do not reset the
 * snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[Transformer(typeof(FreeHand))]
	public class FreeHandTransformer : Transformer<FreeHand>
	{
		/// <summary>
		/// Snapshot of the points; SetLogicalBounds reads positions from it by index.
		/// </summary>
		List<FreeHandPoint> originalPoints;
		/// <summary>
		/// Bounds of the snapshot, used as the source rectangle of the resize mapping.
		/// </summary>
		LogicalBounds originalBounds;
		/// <summary>
		/// Current bounds, updated by every transform; their rotation carries into each rebuilt
		/// snapshot.
		/// </summary>
		LogicalBounds logicalBounds;

		bool init;
		bool innerModificationMode;

		public void Initialize()
		{
			// The flag prevents a second subscription when later moves call Initialize again.
			if (init)
				return;
			Element.Points.CollectionChanged += OnPointsOnCollectionChanged;
			SavePointsState();
			init = true;
		}

		void OnPointsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			SavePointsState();
		}

		void InnerModeOn()
		{
			innerModificationMode = true;
			Element.Points.CollectionChanged -= OnPointsOnCollectionChanged;
		}

		void InnerModeOff()
		{
			Element.Points.CollectionChanged += OnPointsOnCollectionChanged;
			innerModificationMode = false;
		}

		void SavePointsState()
		{
			// In inner mode the existing snapshot is kept while the point count is unchanged; a
			// different count forces a fresh snapshot.
			if ((innerModificationMode) && (originalPoints.Count == Element.Points.Count))
				return;

			originalPoints = new List<FreeHandPoint>();

			foreach (var point in Element.Points)
			{
				originalPoints.Add(point);
			}

			// Bounds are rebuilt around the points using the current rotation, so a rotated
			// drawing keeps its rotated frame; Rotation is stored in degrees and converted to
			// radians here.
			originalBounds = logicalBounds = LogicalBounds.BuildLogicalBoundsWithRotation(Element.Points.Select(p => p.Position),
				GeometryUtilities.ConvertToRadians(logicalBounds.Rotation));
		}

		public override LogicalBounds GetLogicalBounds()
		{
			// The snapshot is built on first use if none exists yet.
			if (originalPoints == null)
				SavePointsState();

			return logicalBounds;
		}

		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			InnerModeOn();
			SavePointsState();

			// The matrix is applied to the snapshot points, not the current ones, so scaling does
			// not compound over one drag.
			var matrix = LogicalBounds.BuildAffineTransform(originalBounds, newLogicalBounds);

			ApplyAffineTransformToStart(matrix, newLogicalBounds.GetBoundingBox());
			
			// The bounds are stored as given rather than rebuilt from the points, so the next
			// GetLogicalBounds returns exactly these bounds.
			logicalBounds = newLogicalBounds;

			InnerModeOff();
		}

	
		void ApplyAffineTransformToStart(AffineTransform transform, Rectangle2D newBounds)
		{
			// The snapshot is read by the current point count, so both lists must have the same
			// length; the inner-mode count check keeps the snapshot only when they do.
			var points = new Vector2D[Element.Points.Count];
			for (int i = 0; i < Element.Points.Count; i++)
			{
				var new1 = transform.Apply(originalPoints[i].Position);
				points[i] = new1;
			}
			
			Element.UpdatePoints(points, newBounds);
		}

		public override void ApplyAffineTransform(AffineTransform transform)
		{
			InnerModeOn();

			var points = new Vector2D[Element.Points.Count];
			for (int i = 0; i < Element.Points.Count; i++)
			{
				var new1 = transform.Apply(Element.Points[i].Position);
				points[i] = new1;
			}
			
			// The bounds get the same matrix as the points, and their bounding box is passed along
			// with the new points.
			logicalBounds = logicalBounds.ApplyAffineTransform(transform);
			Element.UpdatePoints(points, logicalBounds.GetBoundingBox());

			InnerModeOff();
		}

		public override void Move(Vector2D delta)
		{
			InnerModeOn();
			var points = new Vector2D[Element.Points.Count];
			for (int i = 0; i < Element.Points.Count; i++)
			{
				var new1 = Element.Points[i].Position + delta;
				points[i] = new1;
			}
			
			// A move keeps size and rotation and only shifts the location by delta.
			logicalBounds = new LogicalBounds(logicalBounds.Location + delta, logicalBounds.Size, logicalBounds.Rotation);
			Element.UpdatePoints(points, logicalBounds.GetBoundingBox());

			InnerModeOff();
		}

		public override void Rotate(Vector2D pivot, double angle)
		{
			InnerModeOn();
			var points = new Vector2D[Element.Points.Count];
			for (int i = 0; i < Element.Points.Count; i++)
			{
				var new1 = Element.Points[i].Position.RotateAt(pivot, angle);
				points[i] = new1;
			}
			
			// The bounds turn about the same pivot as the points; angle is in radians here.
			logicalBounds = logicalBounds.ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
			Element.UpdatePoints(points, logicalBounds.GetBoundingBox());
			InnerModeOff();

		}
	}
}
