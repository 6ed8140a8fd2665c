using System.Windows.Media;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts.UML
{
	/// <summary>
	/// Provides an auto connectable implementation for <see cref="UmlActor"/>
	/// </summary>
	[AutoConnectable (typeof (UmlActor))]
	public class UmlActorAutoConnectable : AutoConnectable<UmlActor>
	{
		/// <summary>
		/// Creates a configured instance of <see cref="Connection"/> class
		/// </summary>
		/// <param name="element">an element</param>
		/// <returns>created connection</returns>
		public override IConnection CreateConnection (UmlActor element)
		{
			// Every connection started from an actor gets this fixed look: black straight lines
			// with an arrow end and a white text background.
			Connection result = new Connection ();
			result.Stroke = new SolidFill (Colors.Black);
			result.TextFill = new SolidFill (Colors.Black);
			result.TextBackground = new SolidFill (Colors.White);
			result.EndCap = LineCap.Arrow4;
			// The font size is given as 10 points and converted to the default unit that the
			// diagram uses.
			result.FontSize = MeasureUnit.Point.ConvertTo (MeasureUnit.DefaultUnit, 10);
			result.RouteType = ConnectionRouteType.Straight;

			return result;
		}
	}
}
