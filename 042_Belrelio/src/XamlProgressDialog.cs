/*
 * Shows a non-modal progress window until Hide closes it; each Hide needs a preceding Show.
 */
namespace Belrelio
{
	public class XamlProgressDialog : IProgressDialog
	{
		ProgressWindow progressWindow;

		public void Show(string message = "")
		{
			progressWindow = new ProgressWindow();
			progressWindow.Show();
		}

		public void Hide()
		{
			progressWindow.Close();
			progressWindow = null;
		}
	}
}
