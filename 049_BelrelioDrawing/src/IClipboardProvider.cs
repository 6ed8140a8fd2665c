/*
 * Reads and writes the clipboard as a string through an interface.
 */
namespace Belrelio.Drawing
{
	public interface IClipboardProvider
	{
		string GetClipboardString();
		void SetClipboardString(string value);
	}
}
