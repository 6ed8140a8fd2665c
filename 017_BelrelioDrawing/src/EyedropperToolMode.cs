/*
 * Lists the internal states of the eyedropper tool, including separate ready-to-pan and panning
 * states.
 */
namespace Belrelio.Drawing
	{
	internal enum EyedropperToolMode
		{
		None,
        Ready,
        ReadyToPan,
        Pan,
		}
	}
