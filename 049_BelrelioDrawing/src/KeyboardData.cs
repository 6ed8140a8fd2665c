/*
 * A key press together with its modifier states, fixed at construction. Only Handled can be set
 * afterwards, so a handler can flag the press as dealt with.
 */
namespace Belrelio.Drawing
{
	public class KeyboardData
	{
		public KeyboardData(Key key, bool shift, bool alt, bool ctrl)
		{
			Key = key;
			ShiftPressed = shift;
			AltPressed = alt;
			CtrlPressed = ctrl;
		}

		public Key Key { get; private set; }
		public bool ShiftPressed { get; private set; }
		public bool AltPressed { get; private set; }
		public bool CtrlPressed { get; private set; }
		public bool Handled { get; set; }
	}
}
