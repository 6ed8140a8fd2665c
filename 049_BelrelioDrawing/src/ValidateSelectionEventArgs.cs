namespace Belrelio.Drawing
{
	using System.Collections.Generic;

	/// <summary>
	/// Значения параметров события проверки возможности коммита изменений в режиме смарт-тэга.
	/// </summary>
	public class ValidateSelectionEventArgs : System.EventArgs
	{
		/// <summary>
		/// The list is created once and exposed directly, so handlers add invalid items to it
		/// rather than replacing it.
		/// </summary>
		private List<object> invalidItems = new List<object>();

		public List<object> InvalidItems
		{
			get { return this.invalidItems; }
		}
	}
}
