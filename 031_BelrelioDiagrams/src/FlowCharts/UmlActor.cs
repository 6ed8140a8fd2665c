/*
 * A stick-figure actor that reuses the Man drawing helpers, puts its text below the figure and
 * replaces the inherited ports with an ellipse port and a figure port. It draws a transparent
 * full-size rectangle first, then the head, body, hands, feet and text, in that order.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Actor.
    /// </summary>
    [StoredClass("Uml.Actor")]
    public class UmlActor : Man
    {
        private const double EllipseRadiusFactorX = 0.7;
        private const double EllipseRadiusFactorY = 0.8;
        
        private const double HandFactor = 0.8;
        private const double FootFactor = 0.6;

        public UmlActor()
        {
            TextPlacement = TextPlacement.Bottom;
        }

        protected const string ellipsePortName = "ellipse";

        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawRectangle(Vector2D.Empty, Size, 0, FillPattern.Transparent, Pen.Transparent);
            DrawHead(context);
            DrawBody(context);
            // Hands span 80% of the width and feet span 60%.
            DrawHands(context, Size.X * HandFactor);
            DrawFoots(context,Size.X * FootFactor);
            this.DrawText(context);
        }

        public EllipsePort? EllipsePort => Ports[ellipsePortName] as EllipsePort;

        private Margins GetFigurePortMargins()
        {
            // Horizontal margin is half of 70% of the width and vertical margin is half of 80% of
            // the height, each capped at half the size minus 1; e.g. 40 by 100 gives 14 and 40.
            double hMargin = Math.Min(Size.X / 2 - 1, Size.X * EllipseRadiusFactorX / 2);
            double vMargin = Math.Min(Size.Y / 2 - 1, Size.Y * HandFactor / 2);
            return new Margins(hMargin, hMargin, vMargin, vMargin);
        }
        
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Removes the base ports, so only the ellipse and figure ports exist.
            Ports.Clear();
            // The ellipse is centred on the figure in external coordinates, with a size vector of
            // 0.7 of the width by 0.8 of the height, and it turns with Rotation.
            RegisterPort(new EllipsePort(this, ellipsePortName, () => ToExternalCoords(Size / 2),
                () => new Vector2D(Size.X * EllipseRadiusFactorX, Size.Y * 0.80), 
                () => Rotation));
            RegisterPort(new EllipseFigurePort(this, figurePortName, 
                () => new LogicalBounds(Location, Size, Rotation), GetFigurePortMargins));
            
        }
    }
}
