using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Начало SDL
	/// </summary>
	[StoredClass("Sdl.Start")]
	public class SdlStart : SdlStartBase
	{
	}
}
