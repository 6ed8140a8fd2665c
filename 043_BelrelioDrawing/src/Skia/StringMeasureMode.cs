namespace Belrelio.Drawing.Skia
{
	/// <summary>
	/// How a SkiaDrawingContext measures strings. SkiaText lays them out with Skia's own text
	/// metrics (RichText), the same layout that draws them.
	/// </summary>
	public enum StringMeasureMode
	{
		SkiaText
	}
}
