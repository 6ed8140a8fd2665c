using Belrelio;
using Belrelio.Core;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents the implementation of progress dialog for Android
	/// </summary>
	public class ProgressDialog : IProgressDialog
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Belrelio.Diagrams.UI.ProgressDialog"/> class.
		/// </summary>
		public ProgressDialog ()
		{
		}
		/// <summary>
		/// Gets the form.
		/// </summary>
		public Form Form { get { return Form.CurrentForm;} }

		/// <summary>
		/// Show the specified dialog with optional message.
		/// </summary>
		/// <param name="message">Message.</param>
		public void Show (string message = "")
		{
			// When there is no current form, showing and hiding do nothing. The message is not
			// displayed.
			if (Form!=null)
			{
				Form.SpecialProgressShow ();
			}
		}

		/// <summary>
		/// Hide this instance.
		/// </summary>
		public void Hide()
		{
			if (Form!=null)
			{
				Form.SpecialProgressHide ();
			}
		}
	}
}
