/*
 * Serves the message dialog interface with blocking MessageBox calls and the prompt window, each
 * returning an already completed task, so callers resume once the box closes.
 */
using System.Windows;
using System.Threading.Tasks;

namespace Belrelio
{
	public class XamlMessageDialog : IMessageDialog
	{
		public Task ShowMessageAsync(string message)
		{
			MessageBox.Show(message);
			return Task.FromResult(1);
		}

		public Task ShowMessageAsync(string title, string message)
		{
			MessageBox.Show(message, title);
			return Task.FromResult(1);
		}

		public Task<bool> ConfirmAsync(string message)
		{
			// Only OK counts as confirmation.
			return Task.FromResult(MessageBox.Show(message, "Grapholite", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
		}

		public Task<string> PromtAsync(string header, string message, string value)
		{
			return Task.FromResult(PromtWindow.ShowPromt(header, message, value));
		}
	}
}
