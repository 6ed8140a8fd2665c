namespace Belrelio.Drawing
{
	/// <summary>
	/// A segment only knows its end point; the start is the end of the segment before it in the
	/// path.
	/// </summary>
	public abstract class DrawingSegment
	{
		/// <summary>
		/// Double dispatch: each segment calls the builder method for its own type.
		/// </summary>
		public abstract void Build(DrawingSegmentBuilder builder);
	}
}
