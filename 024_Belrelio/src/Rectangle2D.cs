using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio
{
	public struct Rectangle2D
	{
		private double x, y, width, height;
		
		public Rectangle2D(double x, double y, double width, double height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Rectangle2D(Vector2D location, Vector2D size) : this(location.X, location.Y, size.X, size.Y)
		{
		}
		
		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }
		public double Width { get { return width; } set { width = value; } }
		public double Height { get { return height; } set { height = value; } }

		//Math
		public override int GetHashCode()
		{
			// Sums the fields, so different rectangles with equal sums collide, but equal
			// rectangles always hash alike.
			return (x + y + width + height).GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if (!(obj is Rectangle2D))
				return false;
			var op = (Rectangle2D)obj;
			return this == op;
		}

		public bool Equals(Rectangle2D rectangle, double delta)
		{
			return Location.Equals(rectangle.Location, delta) && Size.Equals(rectangle.Size, delta);
		}

		//Intersection
		public static Rectangle2D operator &(Rectangle2D a, Rectangle2D b)
		{
			// Sides are normalized first, so negative sizes intersect correctly. Example:
			// (0,0,10,10) & (5,5,10,10) gives (5,5,5,5).
			var a1 = a.GetPositiveRectangle();
			var b1 = b.GetPositiveRectangle();

			var x = Math.Max(a1.Left, b1.Left);
			var y = Math.Max(a1.Top, b1.Top);
			var x2 = Math.Min(a1.Right, b1.Right);
			var y2 = Math.Min(a1.Bottom, b1.Bottom);

			// Rectangles that only touch give a zero-size result at the shared edge rather than
			// Empty.
			if (x2 - x >= 0 && y2 - y >= 0)
				return new Rectangle2D(x, y, x2 - x, y2 - y);
			return Rectangle2D.Empty;
		}
		
		//Compositing (max)
		public static Rectangle2D operator |(Rectangle2D a, Rectangle2D b)
		{
			var a1 = a.GetPositiveRectangle();
			var b1 = b.GetPositiveRectangle();

			// The bounding box includes any gap between the two. Example: (0,0,2,2) | (5,5,1,1)
			// gives (0,0,6,6).
			return new Rectangle2D(Math.Min(a1.Left, b1.Left),
								   Math.Min(a1.Top, b1.Top),
								   Math.Max(a1.Right, b1.Right) - Math.Min(a1.Left, b1.Left),
								   Math.Max(a1.Bottom, b1.Bottom) - Math.Min(a1.Top, b1.Top));
		}
		
		public static bool operator ==(Rectangle2D v1, Rectangle2D v2)
		{
			return v1.Location == v2.Location && v1.Size == v2.Size;
		}

		public static bool operator !=(Rectangle2D v1, Rectangle2D v2)
		{
			return v1.Location != v2.Location || v1.Size != v2.Size;
		}
		
		/// <summary>
		/// Location is scaled too, so this scales about the origin. Example: (1,2,3,4) * 2 gives
		/// (2,4,6,8).
		/// </summary>
		public static Rectangle2D operator *(Rectangle2D v, double m)
		{
			return new Rectangle2D(v.X * m, v.Y * m, v.Width * m, v.Height * m);
		}

		public static Rectangle2D operator /(Rectangle2D v, double m)
		{
			return new Rectangle2D(v.X / m, v.Y / m, v.Width / m, v.Height / m);
		}
		
		public Vector2D Location { get { return new Vector2D(x, y); } set { x = value.X; y = value.Y; } }
		public Vector2D Size { get { return new Vector2D(width, height); } set { width = value.X; height = value.Y; } }
		public double Top { get { return y; } }
		public double Bottom { get { return y + height; } }
		public double Left { get { return x; } }
		public double Right { get { return x + width; } }
		public Vector2D TopLeft { get { return new Vector2D(Left, Top); } }
		public Vector2D BottomLeft { get { return new Vector2D(Left, Bottom); } }
		public Vector2D TopRight { get { return new Vector2D(Right, Top); } }
		public Vector2D BottomRight { get { return new Vector2D(Right, Bottom); } }
		public double CenterX { get { return x + width / 2.0; } }
		public double CenterY { get { return y + height / 2.0; } }
		public Vector2D TopCenter { get { return new Vector2D(CenterX, Top); } }
		public Vector2D BottomCenter { get { return new Vector2D(CenterX, Bottom); } }
		public Vector2D LeftCenter { get { return new Vector2D(Left, CenterY); } }
		public Vector2D RightCenter { get { return new Vector2D(Right, CenterY); } }
		public Vector2D Center { get { return new Vector2D(CenterX, CenterY); } }
		public static Rectangle2D Empty { get { return new Rectangle2D(0, 0, 0, 0); } }
		/// <summary>
		/// Both sides must be zero, so a line with only one zero side is not empty.
		/// </summary>
		public bool IsEmpty { get { return width == 0 && height == 0; } }
		public double Square { get { return width * height; } }

		/// <summary>
		/// Grows each side by value, so the size grows by twice value; a negative value shrinks it.
		/// </summary>
		public Rectangle2D Inflate(double value)
		{
			return new Rectangle2D(x - value, y - value, width + value * 2, height + value * 2);
		}

		public Rectangle2D Union(Rectangle2D rectangle)
		{
			return this | rectangle;
		}

		/// <summary>
		/// The span of the rectangle along one axis.
		/// </summary>
		public Interval Interval(Direction direction)
		{
			return new Interval(Location[direction], Location[direction] + Size[direction]);
		}
		
		public override string ToString()
		{
			return "{" + Location.ToString() + "; " + Size.ToString() + "}";
		}
		
#if WPF
		public static implicit operator Rectangle2D(Rect rect)
		{
			return new Rectangle2D(rect.X, rect.Y, rect.Width, rect.Height);
		}

		public static implicit operator Rect(Rectangle2D rect)
		{
			return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
		}
#endif
		
		public Rectangle2D GetPositiveRectangle()
		{
			// Example: (10,0,-4,3) becomes (6,0,4,3).
			return new Rectangle2D(Width > 0 ? Left : Left + Width,
								   Height > 0 ? Top : Top + Height,
								   Math.Abs(Width),
								   Math.Abs(Height));
		}
		
		//Geometry functions
		public bool Contains(Vector2D point)
		{
			// Uses strict bounds, so points on an edge are outside.
			return point.X > Left && point.X < Right &&
			       point.Y > Top && point.Y < Bottom;
		}

		public bool Contains(Rectangle2D rectangle)
		{
			// Because of the strict bounds, a rectangle sharing an edge, or itself, is not
			// contained.
			return Contains(rectangle.TopLeft) && Contains(rectangle.BottomRight);
		}

		/// <summary>
		/// Unlike IsCross, edges count: rectangles that only touch intersect, and so does a
		/// rectangle of zero width or height lying on the other.
		/// </summary>
		public bool IntersectsWith(Rectangle2D rectangle)
		{
			var a = GetPositiveRectangle();
			var b = rectangle.GetPositiveRectangle();
			return b.Left <= a.Right && b.Right >= a.Left && b.Top <= a.Bottom && b.Bottom >= a.Top;
		}

		/// <summary>
		/// True when the point lies within tolerance of one of the four sides.
		/// </summary>
		public bool IsPointOnBorder(Vector2D point, double tolerance)
		{
			var r = GetPositiveRectangle();
			if (!r.Inflate(tolerance).IntersectsWith(new Rectangle2D(point, new Vector2D(0, 0))))
				return false;
			return Math.Abs(point.X - r.Left) <= tolerance || Math.Abs(point.X - r.Right) <= tolerance ||
			       Math.Abs(point.Y - r.Top) <= tolerance || Math.Abs(point.Y - r.Bottom) <= tolerance;
		}

		public Vector2D Clamp(Vector2D point)
		{
			// Expects a non-negative size, so that Left is not greater than Right.
			if (point.X < Left)
				point.X = Left;
			if (point.X > Right)
				point.X = Right;
			if (point.Y < Top)
				point.Y = Top;
			if (point.Y > Bottom)
				point.Y = Bottom;

			return point;
		}

		public IEnumerable<Vector2D> Clamp(IEnumerable<Vector2D> points)
		{
			// Evaluated lazily, one point per enumeration step.
			foreach (var point in points)
				yield return this.Clamp(point);
		}

		//Static helpers
		public static Rectangle2D UnionAll(IEnumerable<Rectangle2D> rects)
		{
			var r = new Rectangle2D();
			var first = true;
			foreach (var rect in rects)
			{
				if (first)
				{
					// Starting from the first rectangle keeps the origin out of the union. An
					// empty sequence returns all zeros.
					r = rect;
					first = false;
				}
				else
					r = r | rect;
			}
			return r;
		}

		public static Rectangle2D BuildByPoints(params Vector2D[] points)
		{
			// A single point gives a zero-size rectangle at that point.
			if(points == null || points.Length == 0)
				return Rectangle2D.Empty;
			var minX = points[0].X;
			var maxX = points[0].X;
			var minY = points[0].Y;
			var maxY = points[0].Y;

			for (var i = 1; i < points.Length; i++)
			{
				minX = Math.Min(minX, points[i].X);
				maxX = Math.Max(maxX, points[i].X);
				minY = Math.Min(minY, points[i].Y);
				maxY = Math.Max(maxY, points[i].Y);
			}
			
			return new Rectangle2D(minX, minY, maxX - minX, maxY - minY);
		}

		public static bool IsCross(Rectangle2D rectangle1, Rectangle2D rectangle2)
		{
			const double delta = 0.000000001;
			// Only overlap area above the tolerance counts, so edge-touching rectangles do not
			// cross.
			return (rectangle1 & rectangle2).Square > delta;
		}
	}
}
