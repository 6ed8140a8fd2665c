namespace Belrelio.Drawing
{
	/// <summary>
	/// How zoom level is chosen.
	/// </summary>
	public enum ZoomMode
	{
		Scale = 0,
		WholePage = 1,
		PageWidth = 2,
		// the names the document models use
		FitPage = WholePage,
		FitHorizontal = PageWidth
	}
}
