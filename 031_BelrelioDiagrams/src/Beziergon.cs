/*
 * Holds a chain of Bézier anchor points, optionally closed, and draws it as a cached path
 * geometry. Point edits clear the cached path and mark the logical bounds stale. RecalcBounds
 * later bakes the current Transform into the points and resamples the curves to rebuild the
 * bounds, after which Transform starts again from identity. SetLogicalBounds moves or resizes the
 * shape by changing only Transform. The innerMode flag stops the point edits made while baking
 * from triggering invalidation again.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.Beziergon")]
	public class Beziergon : VisualElement, ISupportFill
	{
		public Beziergon()
		{
			needToRecalcBounds = true;
			// Starting at -1 makes the first collection change always raise PointCount, even when
			// the collection is empty.
			oldPointCount = -1;
			points = new BeziergonPointCollection(this);
			points.CollectionChanged += points_CollectionChanged;
			this.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
				{
					// The cached path depends on whether the last segment closes back to the first
					// point.
					if (e.PropertyName == "IsClosed")
						this.cachePath = null;
				};
		}

		public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty]
		[Styled(typeof(ISupportFill))]
		[UpdatesVisuals]
		public FillPattern Fill
		{
			get { return (FillPattern)GetValue(FillPropertyKey); }
			set { SetValue(FillPropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey IsClosedPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals(true)]
		public bool IsClosed
		{
			get { return (bool)GetValue(IsClosedPropertyKey); }
			set { SetValue(IsClosedPropertyKey, value); }
		}

		private readonly BeziergonPointCollection points;
		[StoredProperty]
		public BeziergonPointCollection Points
		{
			get { return this.points; }
		}

		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals(true)]
		[UpdatesLayout]
		public AffineTransform Transform
		{
			get { return (AffineTransform)GetValue(TransformPropertyKey); }
			set { SetValue(TransformPropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey TransformPropertyKey = new AutomatedPropertyKey(AffineTransform.CreateIdentity());

		protected override void DrawContent(IDrawingContext context)
		{
			if (points.Count == 0)
				return;
			if (points.Count == 1)
			{
				// A lone point has no segment, so it is shown as a radius-2 circle at its
				// transformed position.
				this.DrawCircleByCenter(context, Transform.Apply(points[0].Position), 2, Stroke);
				return;
			}
			RecalcBounds(false);
			if (this.cachePath == null)
				ReCachePath();
			// Compares the transformed bounds with the untransformed ones per axis: bounds twice
			// as wide give scale.X 2 and an X correction of 0.5. Axes at or below 1e-9 skip the
			// correction to avoid dividing by near zero.
			Vector2D scale = GetLogicalBounds().Size.DivideComponents(this.logicalBounds.Size);
			AffineTransform correction = AffineTransform.CreateIdentity();
			if (scale.X > 1e-9)
			{
				correction *= AffineTransform.CreateScaleTransform(new Vector2D(1 / scale.X, 1));
			}
			if (scale.Y > 1e-9)
			{
				correction *= AffineTransform.CreateScaleTransform(new Vector2D(1, 1 / scale.Y));
			}
			var scaled = new ScaleDrawingContext(context, scale, Vector2D.Empty);
			scaled.StartTransform(correction * Transform);
			scaled.DrawGeometry(this.cachePath, Fill, this.GetPen());
			scaled.EndTransform();
		}

		private void ReCachePath()
		{
			// Each segment runs from one anchor to the next, using the outgoing control point of
			// the first and the incoming control point of the second.
			DrawingPathGeometry path = new DrawingPathGeometry(points[0].Position, IsClosed, IsClosed);
			for (int i = 0; i < points.Count - 1; i++)
			{
				path.AddCubicBezier(points[i].GetNextControlPoint(), points[i + 1].GetPreviousControlPoint(), points[i + 1].Position);
			}
			if (IsClosed && points.Count > 1)
			{
				path.AddCubicBezier(points[points.Count - 1].GetNextControlPoint(), points[0].GetPreviousControlPoint(), points[0].Position);
			}
			this.cachePath = path;
		}
		private DrawingPathGeometry cachePath;

		internal        void PointChanged(int index)
		{
			// This flag is set during ResetTransform, whose own point updates must not mark the
			// bounds stale again.
			if (innerMode)
				return;
			this.cachePath = null;
			this.SendUp(new InvalidateNotification(this, InvalidateMode.All));
			needToRecalcBounds = true;
			this.InvalidateLayout();
		}

		private void points_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.cachePath = null;
			PointsChanged();
			needToRecalcBounds = true;
		}

		private int oldPointCount;
		private void PointsChanged()
		{
			// PointCount is raised only when the count differs, while Points is raised on every
			// change.
			if (oldPointCount != points.Count)
			{
				oldPointCount = points.Count;
				this.RaisePropertyChanged("PointCount");
			}
			this.RaisePropertyChanged("Points");
			this.Invalidate(InvalidateMode.All);
			this.InvalidateLayout();
		}

		public void ResetTransform()
		{
			// Bakes the transform into every point and into the stored bounds, then resets the
			// transform to identity.
			innerMode = true;
			foreach (var point in Points)
			{
				point.ApplyAffineTransform(Transform);
			}
			logicalBounds = logicalBounds.ApplyAffineTransform(Transform);
			Transform = AffineTransform.CreateIdentity();
			this.cachePath = null;
			Invalidate(InvalidateMode.Bounds);
			innerMode = false;
		}
		private bool innerMode;

		public void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			// Only the transform changes here; the points keep their coordinates until the next
			// RecalcBounds bakes the transform in.
			Transform = LogicalBounds.BuildAffineTransform(this.logicalBounds, newLogicalBounds);
		}

		/// <summary>
		/// Calculates bounds and transforms.
		/// </summary>
		public LogicalBounds BuildLogicalBounds(double rotation)
		{
			if (double.IsNaN(rotation))
				rotation = 0;
			if (Points.Count == 1)
				return new LogicalBounds(Points[0].Position, Vector2D.Empty, rotation);
			List<Vector2D> boundPoints = new List<Vector2D>();
			// An open chain of n points has n - 1 segments and a closed one has n, with the last
			// segment wrapping to index 0 through the modulo.
			int pointsCount = IsClosed ? Points.Count : Points.Count - 1;
			for (int i = 0; i < pointsCount; i++)
			{
				int next = (i + 1) % Points.Count;
				Vector2D p1 = Points[i].Position;
				Vector2D p2 = Points[i].GetNextControlPoint();
				Vector2D p3 = Points[next].GetPreviousControlPoint();
				Vector2D p4 = Points[next].Position;
				// Samples each segment at 11 parameter values from 0 to 1, so three closed points
				// yield 33 samples; the rotation argument is in degrees.
				for (int j = 0; j <= 10; j++)
				{
					boundPoints.Add(GeometryUtilities.GetCubicBezierPoint(p1, p2, p3, p4, j * 1.0 / 10.0));
				}
			}
			return LogicalBounds.BuildLogicalBoundsWithRotation(boundPoints, GeometryUtilities.ConvertToRadians(rotation));
		}

		private bool needToRecalcBounds;
		private LogicalBounds logicalBounds;

		public void RecalcBounds(bool canInvalidate)
		{
			if (needToRecalcBounds)
			{
				// Baking first means the sampled points already include the transform; the
				// previous rotation carries over to the new bounds.
				ResetTransform();
				logicalBounds = BuildLogicalBounds(logicalBounds.Rotation);
				if (canInvalidate)
					this.Invalidate(InvalidateMode.Content);
				needToRecalcBounds = false;
			}
		}

		public override Rectangle2D GetBoundingBox()
		{
			RecalcBounds(true);
			return logicalBounds.ApplyAffineTransform(Transform).GetBoundingBox();
		}

		public LogicalBounds GetLogicalBounds()
		{
			RecalcBounds(false);
			return logicalBounds.ApplyAffineTransform(Transform);
		}

		protected internal override void OnLayout()
		{
			base.OnLayout();
			RecalcBounds(true);
		}
	}
}
