/*
 * Image element placed in a rectangle given by X, Y, Width and Height. The stored image bytes are
 * turned into ImageData whenever they change, and drawing uses that decoded form. Bounding boxes
 * map all four corners through the world or ancestor transform.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using CG = System.ComponentModel;

namespace Belrelio.Animations
{
	[StoredClass("Animations.Picture")]
	public class Picture : PrimitiveElement, ISimpleRectangle
	{
		private double x;
		private double y;
		private double width;
		private double height;
		private byte[] image;
		/// <summary>
		/// Derived from image and kept in step by the Image setter; it is null whenever there are
		/// no bytes.
		/// </summary>
		private ImageData imageData;

		[StoredProperty]
		public double X
		{
			get
			{
				return this.x;
			}
			set
			{
				this.SetProperty(ref this.x, value, InvalidateMode.All, nameof(X));
			}
		}

		[StoredProperty]
		public double Y
		{
			get
			{
				return this.y;
			}
			set
			{
				this.SetProperty(ref this.y, value, InvalidateMode.All, nameof(Y));
			}
		}

		[StoredProperty]
		public double Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.SetProperty(ref this.width, value, InvalidateMode.All, nameof(Width));
			}
		}

		[StoredProperty]
		public double Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.SetProperty(ref this.height, value, InvalidateMode.All, nameof(Height));
			}
		}

		public Vector2D Location
		{
			get
			{
				return new Vector2D(this.x, this.y);
			}
			set
			{
				this.X = value.X;
				this.Y = value.Y;
			}
		}

		public Vector2D Size
		{
			get
			{
				return new Vector2D(this.Width, this.Height);
			}
			set
			{
				this.Width = value.X;
				this.Height = value.Y;
			}
		}

		[StoredProperty]
		public byte[] Image
		{
			get
			{
				return this.image;
			}
			set
			{
				// ImageData is rebuilt only when SetProperty returns true; assigning null clears
				// it instead of constructing it from null.
				if (this.SetProperty(ref this.image, value, InvalidateMode.All, nameof(Image)))
				{
					if (this.image == null)
					{
						this.imageData = null;
					}
					else
					{
						this.imageData = new ImageData(this.image);
					}
				}
			}
		}

		public override void MoveCore(Vector2D delta, Vector2D localDelta)
		{
			// Position is stored in local coordinates, so the converted local delta is added, not
			// the raw one.
			this.X += localDelta.X;
			this.Y += localDelta.Y;
		}

		public override Rectangle2D GetOriginalBoundingBox()
		{
			// Untransformed box in local coordinates; no transform is applied here.
			return new Rectangle2D(this.X, this.Y, this.Width, this.Height);
		}

		public override Rectangle2D GetBoundingBox()
		{
			// All four corners are mapped because rotation or skew can make any corner the extreme
			// one, and BuildByPoints spans the mapped points. For example, a 10 by 10 box rotated
			// 45° spans about 14.14 in each direction.
			Rectangle2D original = new Rectangle2D(X, Y, Width, Height);
			AffineTransform transform = this.ToWorldSystem();
			return Rectangle2D.BuildByPoints(transform.Apply(original.BottomLeft), transform.Apply(original.BottomRight), transform.Apply(original.TopLeft), transform.Apply(original.TopRight));
		}

		protected override void Draw(IDrawingContext context)
		{
			// Without image bytes, nothing is drawn.
			if (this.imageData != null)
			{
				context.DrawImage(this.imageData, this.Location, this.Size);
			}
		}

		public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
		{
			return visitor.Visit(this, arg);
		}

		public override Rectangle2D GetBoundingBox(IDrawingElement ancestor)
		{
			// Same corner mapping as GetBoundingBox, but into the given ancestor's coordinate
			// system.
			Rectangle2D original = new Rectangle2D(X, Y, Width, Height);
			AffineTransform transform = this.ToAncestorSystem(ancestor);
			return Rectangle2D.BuildByPoints(transform.Apply(original.BottomLeft), transform.Apply(original.BottomRight), transform.Apply(original.TopLeft), transform.Apply(original.TopRight));
		}
	}
}
