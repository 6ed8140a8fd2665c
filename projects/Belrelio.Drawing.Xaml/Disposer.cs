using System;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Disposes a device resource held in a field and clears the field.
	/// </summary>
	public static class Disposer
	{
		public static void SafeDispose<T>(ref T resource) where T : class
		{
			var disposable = resource as IDisposable;
			if (disposable != null)
				disposable.Dispose();
			resource = null;
		}
	}
}
