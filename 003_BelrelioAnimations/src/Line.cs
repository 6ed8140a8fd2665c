/*
 * Straight segment element defined by two endpoints. Bounds come from the endpoints alone, either
 * raw or mapped into world or ancestor space. Path geometry is built lazily in two cached stages,
 * local and transformed, and both are dropped on any invalidation.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
	[StoredClass("Animations.Line")]
	public class Line : VisualElement, ISimpleLine, IPathGeometry
	{
		private double startX;
		private double endX;
		private double startY;
		private double endY;
		/// <summary>
		/// pathGeometry caches the transformed geometry and originalPathGeometry caches the local
		/// one; null means the value is not yet built.
		/// </summary>
		private DrawingGeometry pathGeometry;
		private DrawingGeometry originalPathGeometry;

		[StoredProperty]
		public double StartX
		{
			get
			{
				return this.startX;
			}
			set
			{
				this.SetProperty(ref this.startX, value, InvalidateMode.All, nameof(StartX));
			}
		}

		[StoredProperty]
		public double EndX
		{
			get
			{
				return this.endX;
			}
			set
			{
				this.SetProperty(ref this.endX, value, InvalidateMode.All, nameof(EndX));
			}
		}

		[StoredProperty]
		public double StartY
		{
			get
			{
				return this.startY;
			}
			set
			{
				this.SetProperty(ref this.startY, value, InvalidateMode.All, nameof(StartY));
			}
		}

		[StoredProperty]
		public double EndY
		{
			get
			{
				return this.endY;
			}
			set
			{
				this.SetProperty(ref this.endY, value, InvalidateMode.All, nameof(EndY));
			}
		}

		public Vector2D StartPoint
		{
			get
			{
				return new Vector2D(this.StartX, this.StartY);
			}
			set
			{
				// Assigns X and Y through their own setters, so one point change makes two
				// separate SetProperty calls.
				this.StartX = value.X;
				this.StartY = value.Y;
			}
		}

		public Vector2D EndPoint
		{
			get
			{
				return new Vector2D(this.EndX, this.EndY);
			}
			set
			{
				this.EndX = value.X;
				this.EndY = value.Y;
			}
		}

		protected override void Draw(IDrawingContext context)
		{
			context.DrawLine(this.StartPoint, this.EndPoint, this.GetPen());
		}

		public override Rectangle2D GetOriginalBoundingBox()
		{
			// The endpoint difference can be negative: start (5,8) to end (2,3) gives size (-3,-5)
			// before GetPositiveRectangle is applied.
			return new Rectangle2D(this.StartPoint, this.EndPoint-this.StartPoint).GetPositiveRectangle();
		}

		public override Rectangle2D GetBoundingBox(IDrawingElement ancestor)
		{
			AffineTransform transform = this.ToAncestorSystem(ancestor);
			// Transforming only the two endpoints is enough, because an affine map sends a segment
			// to the segment between the mapped endpoints.
			Vector2D start = transform.Apply(StartPoint);
			Vector2D end = transform.Apply(EndPoint);
			return new Rectangle2D(start, end - start).GetPositiveRectangle();
		}

		public override Rectangle2D GetBoundingBox()
		{
			AffineTransform transform = this.ToWorldSystem();
			Vector2D start = transform.Apply(StartPoint);
			Vector2D end = transform.Apply(EndPoint);
			return new Rectangle2D(start, end - start).GetPositiveRectangle();
		}

		public override void MoveCore(Vector2D delta, Vector2D localDelta)
		{
			// The local delta is used because the endpoints are stored in the element's own
			// coordinates.
			this.StartPoint = this.StartPoint + localDelta;
			this.EndPoint = this.EndPoint + localDelta;
		}

		public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
		{
			return visitor.Visit(this, arg);
		}

		protected override void OnInvalidated(CoreObject target, InvalidateMode mode)
		{
			// Any invalidation, including one from a transform or parent change, clears both
			// geometry caches so they are rebuilt, before the base notifies listeners.
			this.pathGeometry = null;
			this.originalPathGeometry = null;
			base.OnInvalidated(target, mode);
		}

		public DrawingGeometry GetPathGeometry()
		{
			if (this.pathGeometry == null)
			{
				// Reuses the cached local geometry and maps it with the element's visual
				// transform; the result stays cached until OnInvalidated clears it.
				this.pathGeometry = this.GetOriginalPathGeometry();
				AffineTransform transform = TransformTreeUtilities.CreateVisualTransform(this);
				this.pathGeometry = TransformGeometryBuider.Transform(transform, pathGeometry);
			}
			return this.pathGeometry;
		}

		public DrawingGeometry GetOriginalPathGeometry()
		{
			if (this.originalPathGeometry == null)
			{
				this.originalPathGeometry = this.CreatePathGeometry();
			}
			return this.originalPathGeometry;
		}

		private DrawingGeometry CreatePathGeometry()
		{
			return DrawingPathUtilities.ConvertLineToPath(this.StartPoint, this.EndPoint);
		}
	}
}
