using System;

using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     Uml actor.
	/// </summary>
	[StoredClass("Uml.Actor")]
	public class UmlActor: Diagrams.AdvancedShapes.Man
	{
		const double EllipseRadiusFactorX = 0.7;
		const double EllipseRadiusFactorY = 0.8;

		const double HandFactor = 0.8;
		const double FootFactor = 0.6;

		protected const string ellipsePortName = "ellipse";


		/// <summary>
		///     Constructor.
		/// </summary>
		public UmlActor()
		{
			TextPlacement = TextPlacement.CenterCenter;
		}


		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		protected override void DrawContent(IDrawingContext context)
		{
			// An invisible full-size rectangle makes the whole bounds part of the shape even where
			// the figure is not drawn.
			context.DrawRectangle(Vector2D.Empty, Size, 0.0, FillPattern.Transparent, Pen.Transparent);

			DrawHead(context);
			DrawBody(context);
			DrawHands(context, Size.X * HandFactor);
			DrawFoots(context, Size.X * FootFactor);
			this.DrawText(context);
		}

		/// <summary>
		///     Gets the ellipse port for the <see cref="UmlActor"/>.
		/// </summary>
		public EllipsePort EllipsePort { get { return Ports[ellipsePortName] as EllipsePort; } }

		/// <summary>
		/// Each margin is capped at half the size minus 1; for example, Size.X = 100 gives min(49,
		/// 35) = 35.
		/// </summary>
		Margins GetFigurePortMargins()
		{
			var marginX = Math.Min(Size.X / 2.0 - 1, Size.X * EllipseRadiusFactorX / 2.0);
			var marginY = Math.Min(Size.Y / 2.0 - 1, Size.Y * EllipseRadiusFactorY / 2.0);
			return new Margins(marginX, marginX, marginY, marginY);
		}

		/// <summary>
		///     Registers ports for the current item.
		/// </summary>
		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// The ports from the base class are dropped, so only the two ports below remain.
			Ports.Clear();

			// The ellipse is centred on the shape and spans 0.7 of the width by 0.8 of the height,
			// rotated with the shape.
			RegisterPort(new EllipsePort(this, ellipsePortName, () => ToExternalCoords(Size / 2.0), () => new Vector2D(Size.X * EllipseRadiusFactorX, Size.Y * EllipseRadiusFactorY), () => Rotation));
			RegisterPort(new EllipseFigurePort(this, "figure", () => new LogicalBounds(Location, Size, Rotation), GetFigurePortMargins));
		}
	}
}
