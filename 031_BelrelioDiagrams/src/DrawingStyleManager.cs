namespace Belrelio.Diagrams
{
	/// <summary>
	/// Names of the document styles that toolbox items take.
	/// </summary>
	public static class DrawingStyleManager
	{
		/// <summary>
		/// The 'Normal' style name
		/// </summary>
		public const string NormalStyleName = ThemeBuilder.NormalStyleName;

		/// <summary>
		/// The 'Remark' style name, the look of text labels and notes
		/// </summary>
		public const string RemarkStyleName = "Remark";
	}
}
