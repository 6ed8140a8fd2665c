using System.Threading.Tasks;

namespace Belrelio
{
	/// <summary>
	/// Shows a message to the user; the task completes when the message is dismissed.
	/// </summary>
	public interface IMessageDialog
	{
		Task ShowMessageAsync(string message);

		Task ShowMessageAsync(string title, string message);

		/// <summary>
		/// True when the user agrees (OK), false when the user cancels.
		/// </summary>
		Task<bool> ConfirmAsync(string message);

		/// <summary>
		/// Asks the user for a text, seeded with value; null when the user cancels.
		/// </summary>
		Task<string> PromtAsync(string header, string message, string value);
	}
}
