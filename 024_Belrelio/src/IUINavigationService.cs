using System.Threading.Tasks;

namespace Belrelio
{
	/// <summary>
	/// Shows the view of a model; the front end maps each model type to its view.
	/// </summary>
	public interface IUINavigationService
	{
		Task ShowModal(ViewModel model);

		/// <summary>
		/// Closes the dialog shown last.
		/// </summary>
		void CloseModal();
	}
}
