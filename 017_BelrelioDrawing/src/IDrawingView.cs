namespace Belrelio.Drawing
{
	/// <summary>
	/// This classes shows how to abstract the drawing interface from the drawing view
	/// </summary>
	public interface IDrawingView
	{
		/// <summary>
		/// Requests a redraw of the view.
		/// </summary>
		void InvalidateView();

	    /// <summary>
	    /// Start and End calls are expected in pairs around a view or content manipulation.
	    /// </summary>
	    void StartViewManipulation(bool useAnimation);
	    void EndViewManipulation();
	    void StartContentManipulation();
	    void EndContentManipulation();

	    double Dpi { get; }
	    /// <summary>
	    /// Scale factor for adorner sizes.
	    /// </summary>
	    double AdornerScale { get; }

	    MousePointerType PointerType { get; }

        IHitTestContext HitTestContext { get; }
	}
}
