/*
 * UML use-case block drawn as an ellipse that fills its size. Its ports are replaced by an ellipse
 * port centered on the block and a figure port.
 */
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.UseCase")]
	public class UmlUseCase : TextBlockBase
	{
		public UmlUseCase()
		{ }
		
		protected const string ellipsePortName = "ellipse";
		
		protected override void DrawContent (IDrawingContext context)
		{
			this.DrawEllipse (context, Vector2D.Empty, Size);	
		}
		
		public EllipsePort EllipsePort
		{
			get
			{
				// This is null if the port stored under the ellipse name is not an EllipsePort.
				return this.Ports [ellipsePortName] as EllipsePort;
			}
		}
		
		protected override void RegisterPorts ()
		{
			base.RegisterPorts ();
			
			// Clearing drops the ports the base just registered, so only the two registered below
			// remain.
			this.Ports.Clear ();
			
			this.RegisterPort (new EllipsePort (this, ellipsePortName, () => this.ToExternalCoords (Size / 2), () => Size / 2, () => this.Rotation));
			// The figure port uses the block's rotated logical bounds, with margins of a quarter
			// of the width and a quarter of the height.
			this.RegisterPort (new EllipseFigurePort (this, "figure", () => new LogicalBounds (this.Location, this.Size, this.Rotation), () => new Margins (this.Size.X / 4, this.Size.X / 4, this.Size.Y / 4, this.Size.Y / 4)));
		}
	}
}
