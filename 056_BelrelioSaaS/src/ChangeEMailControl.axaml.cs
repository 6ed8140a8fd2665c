using Avalonia.Controls;
using Belrelio.SaaS;

namespace Belrelio.SaaS
{
	/// <summary>
	/// Editor zum Ändern der E-Mail-Adresse mit Bestätigung und Passwort
	/// </summary>
	public partial class ChangeEMailControl : UserControl
	{
		/// <summary>
		/// Konstruktor macht Inhalt im XAML sichtbar
		/// </summary>
		public ChangeEMailControl()
		{
			// Loads the XAML; without it the fields and bindings never appear and firstTextBox
			// stays unset.
			InitializeComponent();
		}
	}
}
