/*
 * Single call that shows the fill picker user interface.
 */
namespace Belrelio.Drawing
{
	public interface IFillPickerUI
	{
		void ShowFillPicker();
	}
}
