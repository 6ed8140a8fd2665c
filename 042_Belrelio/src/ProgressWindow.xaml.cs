/*
 * Code-behind for the progress window: OK closes with a true dialog result and Cancel just closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio
{
	/// <summary>
	/// Interaction logic for ProgressWindow.xaml
	/// </summary>
	public partial class ProgressWindow : Window
	{
		public ProgressWindow()
		{
			InitializeComponent();
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			// For a window shown with ShowDialog, this makes ShowDialog return true.
			DialogResult = true;
			Close();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Opens a modal prompt with the given title, message and starting text and localized
		/// button captions, returning the edited text on OK or null otherwise.
		/// </summary>
		public static String ShowPromt(String title, String message, String value)
		{
			var window = new PromtWindow();
			window.Title = title;
			window.messageTextBlock.Text = message;
			window.valueTextBox.Text = value;

			window.btnOk.Content = LocalizationService.Current["License_ButtonOk"];
			window.btnCancel.Content = LocalizationService.Current["License_ButtonCancel"];

			if (window.ShowDialog() == true)
				return window.valueTextBox.Text;

			return null;
		}
	}
}
