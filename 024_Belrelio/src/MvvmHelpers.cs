using System;
using System.Threading.Tasks;

namespace Belrelio
{
	/// <summary>
	/// Helpers for the commands of the view models.
	/// </summary>
	public static class MvvmHelpers
	{
		/// <summary>
		/// Runs the action; an exception it throws is shown by the container's IMessageDialog
		/// instead of being passed on. Returns whether the action succeeded.
		/// </summary>
		public static async Task<bool> TryWithMessage(IContainer container, Func<Task> action)
		{
			string error;
			try
			{
				await action();
				return true;
			}
			catch (Exception ex)
			{
				error = ex.Message;
			}
			await container.Resolve<IMessageDialog>().ShowMessageAsync(error);
			return false;
		}
	}
}
