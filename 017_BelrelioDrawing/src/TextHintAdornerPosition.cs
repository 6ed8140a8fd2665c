namespace Belrelio.Drawing
	{
	/// <summary>
	/// Determines position of a text hint adorner.
	/// </summary>
	public enum TextHintAdornerPosition
		{
		/// <summary>
		/// Under an adorned shape.
		/// </summary>
		Under,
		/// <summary>
		/// In the center of an adorned shape.
		/// </summary>
		Center,
		/// <summary>
		/// Over an adorned shape.
		/// </summary>
		Over,
		}
	}
