namespace Belrelio
{
	/// <summary>
	/// Busy indicator shown by the host around long work (loading, saving, exporting).
	/// </summary>
	public interface IProgressDialog
	{
		void Show(string message = "");
		void Hide();
	}
}
