/*
 * Defines a stored capacitor element drawn as two equal parallel plates with leads. Two automated
 * boolean properties, both false by default and both marked UpdatesVisuals, add a diagonal arrow
 * and a plus mark to the drawing.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[StoredClass("Circuits.Capacitor")]
	public class Capacitor : CircuitLinearElement
	{
		/// <summary>
		/// Each automated property is stored under its own static key through GetValue/SetValue
		/// rather than in a backing field.
		/// </summary>
		public static readonly AutomatedPropertyKey IsElectrolyticPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		public bool IsElectrolytic
		{
			get => (bool)GetValue(IsElectrolyticPropertyKey);
			set => SetValue(IsElectrolyticPropertyKey, value);
		}

		public static readonly AutomatedPropertyKey IsVariablePropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		public bool IsVariable
		{
			get => (bool)GetValue(IsVariablePropertyKey);
			set => SetValue(IsVariablePropertyKey, value);
		}

		protected override Vector2D ElementSize => new Vector2D(8, 12);

		protected override void DrawElement(IDrawingContext context, Pen pen)
		{
			// Each plate spans y from -4 to 4, and the plates sit 1.5 units apart, at x=-0.75 and
			// x=0.75.
			context.DrawLine(P(-4, 0), P(-0.75, 0), pen);
			context.DrawLine(P(-0.75, -4), P(-0.75, 4), pen);
			context.DrawLine(P(0.75, -4), P(0.75, 4), pen);
			context.DrawLine(P(+4, 0), P(0.75, 0), pen);
			// The arrow runs diagonally from (-6,6) to (6,-6), crossing both plates. It is given 3
			// and π/10 radians as its further arguments.
			if (IsVariable)
			{
				DrawArrow(context, P(-6, 6), P(6, -6), pen, 3, Math.PI / 10);
			}
			// The plus mark is placed at (-3,-3), above the left lead.
			if (IsElectrolytic)
			{
				DrawPlus(context, P(-3, -3), pen);
			}
		}
	}
}
