/*
 * Surface hosting a view: gives the adorners canvas and sets the cursor, normally or as an
 * override.
 */
using System.Windows.Controls;
using System.Windows;

namespace Belrelio.Drawing
{
	public interface IViewSurface
	{	
		View View {get;}
		Canvas AdornersLayer { get; }
		void SetCursor(Style cursorStyle, object cursorContent);
		void SetCursorOverride(Style cursorStyle, object cursorContent);
	}
}
