using System;
using Belrelio.Drawing.UI;
using System.Threading.Tasks;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents the implementation of DesignerUI Interface Service for Android
	/// </summary>
	public class DesignerUIService : IDesignerUIService
	{
		/// <summary>
		/// Shows designer UI
		/// </summary>
		public void ShowDesignerUI()
		{
			var formParent = Core.Form.CurrentForm;
		}

		/// <summary>
		/// Shows export UI
		/// </summary>
		public void ShowExportUI()
		{
		}

		/// <summary>
		/// Shows create new document UI
		/// </summary>
		public void ShowNewDocumentUI()
		{
			// A new document can be created only while a DesignerForm is the current form. Any
			// other form makes this throw.
			var form = Core.Form.CurrentForm as DesignerForm;

			if (form!=null)
			{
				form.CreateDiagram();
				return;
			}

			throw new NotImplementedException();
		}

		/// <summary>
		/// Shows print UI
		/// </summary>
		/// <returns>Task</returns>
		public Task ShowPrintUI()
		{
			throw new NotImplementedException();
		}
	}
}
