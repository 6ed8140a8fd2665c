/*
 * Four-sided spacing with value equality, fixed after construction. Margins add with + and scale
 * with *, side by side.
 */
namespace Belrelio.Drawing
{
	using Serialization;

	[Serializer(typeof(MarginsSerializer))]
	[StoredClass("Margins")]
	public class Margins
	{
		public Margins (double left, double right, double top, double bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}

		public Margins (double margin): this(margin, margin, margin, margin)
		{
		}

		public double Left { get; private set; }
		public double Right { get; private set; }
		public double Top { get; private set; }
		public double Bottom { get; private set; }

		public override bool Equals (object obj)
		{
			var other = obj as Margins;
			return other != null && Left == other.Left && Right == other.Right && Top == other.Top && Bottom == other.Bottom;
		}

		public override int GetHashCode ()
		{
			// Hashing by Left alone stays consistent with Equals, which compares all four sides
			// exactly.
			return Left.GetHashCode ();
		}

		public Rectangle2D ApplyMargins (Rectangle2D origin)
		{
			// Moves the location in by left and top and shrinks the size by both side sums, with
			// no clamping. A 100 by 50 rectangle at the origin with left 10, right 5, top 2 and
			// bottom 3 becomes 85 by 45 at (10, 2). Negative margins enlarge it.
			return new Rectangle2D (origin.Location + new Vector2D (Left, Top), origin.Size - new Vector2D (Left + Right, Top + Bottom));
		}

		public static readonly Margins Empty = new Margins (0f);

		public static Margins operator+ (Margins a, Margins b)
		{
			return new Margins (a.Left + b.Left, a.Right + b.Right, a.Top + b.Top, a.Bottom + b.Bottom);
		}

		public static Margins operator* (Margins a, double factor)
		{
			return new Margins (a.Left * factor, a.Right * factor, a.Top * factor, a.Bottom * factor);
		}
	}
}
