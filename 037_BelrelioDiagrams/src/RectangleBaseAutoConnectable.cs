/*
 * Auto connect from a rectangle shape creates a new Connection ending in an Arrow4 cap.
 */
using Belrelio.Dispatch;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Windows.Media;
using Belrelio.Diagrams.Connections;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides auto connect functions for rectangle diagram shape
	/// </summary>
	[AutoConnectable( typeof( RectangleBase ) )]
	public class RectangleBaseAutoConnectable : AutoConnectable<RectangleBase>
		{
		public override IConnection CreateConnection( RectangleBase element )
			{
			// A fresh instance is made on each call; only EndCap is set, and everything else keeps
			// its Connection default.
			return new Connection() { EndCap = Belrelio.Drawing.LineCap.Arrow4 };
			}
		}

}
