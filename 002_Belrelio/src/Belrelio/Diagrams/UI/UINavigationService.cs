using System;
using Belrelio.Core;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Android Implementation for IUINavigationService
	/// </summary>
	public class UINavigationService : IUINavigationService
	{
		/// <summary>
		/// Closes the modal dialog
		/// </summary>
		public void CloseModal ()
		{
			if (Form.CurrentForm!=null)
			{
				Form.CurrentForm.Close ();
			}
		}

		/// <summary>
		/// Goes back to the previous page
		/// </summary>
		public void GoBack ()
		{
			if (Form.CurrentForm!=null)
			{
				Form.CurrentForm.BackClick ();
			}
		}

		/// <summary>
		/// Navigates to the ViewModel
		/// </summary>
		/// <param name="model">ViewModel</param>
		public void Navigate (ViewModel model)
		{
			// The new form's parent is whichever form is current at the moment of the call.
			new ModelForm(Form.CurrentForm, model).Show ();
		}

		/// <summary>
		/// Shows ViewModel as a modal dialog
		/// </summary>
		/// <param name="model">ViewModel</param>
		public async System.Threading.Tasks.Task ShowModal (ViewModel model)
		{
			await new ModelForm (Form.CurrentForm,  model).ShowModal ();
		}
	}
}
