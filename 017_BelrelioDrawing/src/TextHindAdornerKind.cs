namespace Belrelio.Drawing
	{
	/// <summary>
	/// Determines a kind hint adorner shows.
	/// </summary>
	public enum TextHindAdornerKind
		{
		/// <summary>
		/// Shows location.
		/// </summary>
		Location,
		/// <summary>
		/// Shows a size.
		/// </summary>
		Size,
		/// <summary>
		/// Shows a rotation angle.
		/// </summary>
		Rotation,
		}
	}
