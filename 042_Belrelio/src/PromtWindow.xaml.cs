/*
 * Modal text prompt: the static ShowPromt fills in the window, shows it and returns the entered
 * text or null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio
{
	/// <summary>
	/// Interaction logic for PromtWindow.xaml
	/// </summary>
	public partial class PromtWindow : Window
	{
		public PromtWindow()
		{
			InitializeComponent();
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// Closing without a dialog result makes ShowDialog return false, as does closing from
			// the title bar.
			Close();
		}

		public static String ShowPromt(String title, String message, String value)
		{
			var window = new PromtWindow();
			window.Title = title;
			window.messageTextBlock.Text = message;
			window.valueTextBox.Text = value;

			// Captions come from the localization service under fixed keys.
			window.btnOk.Content = LocalizationService.Current["License_ButtonOk"];
			window.btnCancel.Content = LocalizationService.Current["License_ButtonCancel"];

			if (window.ShowDialog() == true)
				return window.valueTextBox.Text;

			return null;
		}
	}
}
