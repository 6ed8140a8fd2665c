/*
 * Draws a UML object lifeline: the block rectangle plus a dotted line hanging LineLength below the
 * middle of its bottom edge. The bottom port is replaced by a line port spanning that dotted line.
 * Changing LineLength updates both visuals and connections.
 */
using System;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.ObjectLifeline")]
	public class UmlObjectLifeline : TextBlockBase
	{
		public static readonly AutomatedPropertyKey LineLengthPropertyKey = new AutomatedPropertyKey(20.0);

		private const string outlinePortName = "outline";

		[UpdatesVisuals]
		[UpdateConnections]
		[AutomatedProperty(IsNotNull = false)]
		public double LineLength
		{
			get { return (double)GetValue(LineLengthPropertyKey); }
			set
			{
				SetValue(LineLengthPropertyKey, value);
			}
		}

		public double AbsoluteLineLength
		{
			// Negative stored lengths read as 0, and this setter stores at least 0.
			get { return Math.Max(0, LineLength); }
			set { LineLength = Math.Max(0, value); }
		}

		public Vector2D LineStart
		{
			// For example, an 80x40 block starts the line at (40,40), and with length 20 it ends
			// at (40,60).
			get { return Size.MultiplyComponents(0.5, 1.0); }
		}

		public Vector2D LineEnd
		{
			get { return Size.MultiplyComponents(0.5, 1.0) + new Vector2D(0, AbsoluteLineLength); }
		}

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size, 0);
			context.DrawLine(LineStart, LineEnd, new Pen(base.Stroke, base.StrokeWidth, LinePattern.Dot));
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// The bottom port is removed so connections attach to the outline line port instead.
			Ports.Remove("bottom");

			// The endpoints are passed as functions converted to external coordinates, so the port
			// can follow later size and length changes.
			RegisterPort(new LinePort(this, outlinePortName,
				() => { return base.ToExternalCoords(LineStart); },
				() => { return base.ToExternalCoords(LineEnd); }));
		}
	}
}
