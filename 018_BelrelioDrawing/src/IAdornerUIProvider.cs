/*
 * Declares a dispatch interface that builds a WPF element for a given adorner.
 */
using Belrelio.Dispatch;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Drawing
{

	[DispatchInterface]
	public interface IAdornerUIProvider
	{
		FrameworkElement CreateUIElement(Adorner adorner);
	}

}
