/*
 * Freehand stroke drawn as a spline through its stored points, with a cached bounding box. Edits
 * made through the Points collection recalculate the bounds and raise a Points change.
 * UpdatePoints instead replaces all positions at once under innerModificationMode, so the per-item
 * events are skipped and the bounds supplied by the caller are kept.
 */
using System;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Collections.Specialized;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.FreeHand")]
    public class FreeHand : VisualElement
    {
        public FreeHand()
        {
            points = new FreeHandPointCollection(this);
            points.CollectionChanged += points_CollectionChanged;
        }

        private void points_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
			if (!innerModificationMode)
			{
				RecalcBounds();
				PointsChanged();
			}
        }

        private void PointsChanged()
        {
            RaisePropertyChanged("Points");
            Invalidate();
        }

        private bool innerModificationMode;
        private readonly FreeHandPointCollection points;

        [StoredProperty]
        public FreeHandPointCollection Points
        {
            get { return points; }
        }

        private Rectangle2D bounds;

        /// <summary>
        /// The array must match the current point count, or ArgumentException is thrown; each point
        /// is replaced by a new FreeHandPoint with only Position set.
        /// </summary>
        public void UpdatePoints(Vector2D[] newPoints, Rectangle2D newBounds)
        {
            if (newPoints.Length != points.Count)
            {
                throw new ArgumentException("Wrong size", "newPoints");
            }

            innerModificationMode = true;

            for (int i = 0; i < newPoints.Length; i++)
            {
                points[i] = new FreeHandPoint{Position = newPoints[i]};
            }
            bounds = newBounds;
            innerModificationMode = false;
      
            PointsChanged();
        }

        protected override void DrawContent(IDrawingContext context)
        {
			var path = DrawingUtilities.BuildSplineCrossPoints(Points.Select(p => p.Position).ToArray());
			// Nothing is drawn unless the spline has more than one segment.
			if (path.Segments.Count > 1)
			{
				context.DrawGeometry(path, Stroke, this.GetPen());
			}
        }

        public void RecalcBounds()
        {
            bounds = GeometryUtilities.CalculateBounds(Points.Select(p => p.Position));
        }

        /// <summary>
        /// Returns the cached value, which only RecalcBounds and UpdatePoints set.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
			return bounds;
        }
    }
}
