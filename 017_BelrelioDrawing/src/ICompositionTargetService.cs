using System;

namespace Belrelio.Drawing
	{
	/// <summary>
	/// Provide services from the System.Windows.Media.CompositionTarget class.
	/// </summary>
	public interface ICompositionTargetService
		{
		/// <summary>
		/// Occurs when the System.Windows.Media.CompositionTarget is about to be rendered.
		/// </summary>
		event EventHandler Rendering;
		}
	}
