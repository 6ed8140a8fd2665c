/*
 * Connects UmlActivation to the generic bounds and transform machinery. Bounds are its location
 * and size with zero rotation. SetLogicalBounds either places a zero-area element directly or
 * builds an affine transform from the old to the new bounds and applies it. ApplyAffineTransform
 * moves only the two ends of the vertical center line, so width is kept and the element stays
 * upright. If the center port is attached to a line port, it is then reattached at the line
 * parameter computed for the new center.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	[Drawing.Transformer(typeof(UmlActivation))]
	public class UmlActivationTransformer : Drawing.Transformer<UmlActivation>
	{
		public override Drawing.LogicalBounds GetLogicalBounds()
		{
			return new Drawing.LogicalBounds(
				Element.Location,
				Element.Size,
				0);
		}
		
		public override void SetLogicalBounds(Drawing.LogicalBounds newLogicalBounds)
		{
			var originalBounds = GetLogicalBounds();
			// degenerated case without size
			if (originalBounds.Square < 1e-09)
			{
				// Width is left unchanged here; only the center and height follow the new bounds.
				Element.Center = newLogicalBounds.GetCenter();
				Element.Height = newLogicalBounds.Size.Y;
			}
			else
			{
				var at = Belrelio.Drawing.LogicalBounds.BuildAffineTransform(
					originalBounds, newLogicalBounds);
				ApplyAffineTransform(at);
			}
		
		}

		public override void ApplyAffineTransform(AffineTransform transform)
		{
			// The top and bottom of the center line: center (50,100) with height 40 gives (50,80)
			// and (50,120).
			Vector2D p1 = Element.Center + new Vector2D(0, -Element.Height / 2);
			Vector2D p2 = Element.Center + new Vector2D(0, Element.Height / 2);
			p1 = transform.Apply(p1);
			p2 = transform.Apply(p2);
			
			// Height becomes the transformed distance, so a rotation turns into a length change
			// and Width is never touched.
			Element.Height = (p1 - p2).Length;
			Vector2D center = (p1 + p2) / 2;
			Element.Center = center;

			// Reattachment is needed only when the center port is glued to a line port; any other
			// connector is left as is.
			Drawing.Connections.Connector connector = Drawing.Connections.ConnectionHelper.GetConnector(Element.CenterPort);
			if (connector != null
			    && connector.MasterPort is Drawing.Connections.LinePort)
			{
				Drawing.Connections.LinePort masterPort = (Drawing.Connections.LinePort)connector.MasterPort;
				// The portion is read from the master port for the moved center, so the anchor
				// follows the element along the line.
				Drawing.Connections.LinePortParameter parameter
					= new Drawing.Connections.LinePortParameter()
					{
						Portion = (masterPort.GetParameter(center) as Drawing.Connections.LinePortParameter).Portion
					};
				
				// The connector is dropped and rebuilt with the new portion, because the old
				// parameter still points to the previous position.
				Drawing.Connections.ConnectionHelper.Disconnect(connector);
				
				Drawing.Connections.ConnectionHelper.Connect(
					new Drawing.Connections.ConnectionPoint(
						masterPort, parameter),
					new Drawing.Connections.ConnectionPoint(
						Element.CenterPort, null));
			}
		}
	}
}
