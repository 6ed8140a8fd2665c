/*
 * When a UML actor is highlighted, adds an ellipse connect adorner group after the base highlight
 * adorners.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.UML
{
	/// <summary>
	/// Provides an adorners provider fo <see cref="UmlActor"/> elements
	/// </summary>
	[AdornersProvider (typeof (UmlActor))]
	public class UmlActorAdornersProvider : AdornersProvider<UmlActor>
	{
		public override void GetHighlightAdorners (UmlActor element, System.Collections.Generic.IList<Adorner> adorners)
		{
			base.GetHighlightAdorners (element, adorners);

			// The connect group is bound to the actor's EllipsePort.
			adorners.Add (new EllipseConnectAdornerGroup (Container, element, "", element.EllipsePort));
		}
	}
}
