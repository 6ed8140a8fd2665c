using System.Threading.Tasks;

namespace Belrelio
{
	/// <summary>
	/// Shows a message to the user; the task completes when the message is dismissed.
	/// </summary>
	public interface IMessageDialog
	{
		Task ShowMessageAsync(string message);
	}
}
