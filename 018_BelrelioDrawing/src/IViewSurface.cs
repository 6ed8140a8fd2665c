/*
 * Exposes a view surface's TextEditorLayer canvas as its only member.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using Belrelio.UI;

namespace Belrelio.Drawing
{
	public interface IViewSurface
	{
		Canvas TextEditorLayer { get; }
	}

}
