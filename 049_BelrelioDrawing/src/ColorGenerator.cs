/*
 * Produces colours by stepping hue, saturation and value linearly from a start colour, one step
 * per index.
 */
namespace Belrelio.Drawing;

public class ColorGenerator
{
	public ColorGenerator( HSVColor startColor, HSVColor step )
	{
		StartColor = startColor;
		Step = step;
	}

	/// <summary>
	/// A zero step makes every index return the start colour.
	/// </summary>
	public ColorGenerator( HSVColor startColor ) : this(startColor, new(0, 0, 0, 1d) )
	{
		
	}

	public HSVColor StartColor { get; set; }
	public HSVColor Step { get; set; }

	/// <summary>
	/// Each channel is start plus index times step, with no wrapping here. A hue of 10 with a step
	/// of 30 gives 70 at index 2. Alpha is always 1.
	/// </summary>
	public HSVColor GetHSVColor( int index ) => new( StartColor.Hue + index * Step.Hue,
													 StartColor.Saturation + Step.Saturation * index,
													 StartColor.Value + Step.Value * index,
													 1d );

	public Color GetColor( int index ) => GetHSVColor( index ).ToArgb().ToColor();
}
