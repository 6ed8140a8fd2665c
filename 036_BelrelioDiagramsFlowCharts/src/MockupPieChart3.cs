/*
 * Draws a three-sector pie chart by adding a third angle to the two-angle chart and reusing its
 * DrawArc. The sector order is chosen from the orientation of the three angle directions, and the
 * text is drawn on top at the end.
 */
using System;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Трехсекторная круговая диаграмма
	/// </summary>
    [StoredClass("Mockup.PieChart3")]
    public class MockupPieChart3 : MockupPieChart2
    {
        /// <summary>
        /// The key under which Angle3 is stored; its default is 1.5π.
        /// </summary>
        public static readonly AutomatedPropertyKey Angle3PropertyKey = new AutomatedPropertyKey();

        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public MockupPieChart3()
        {
            TextPlacement = TextPlacement.Bottom;
        }
        #endregion

        #region свойства
        /// <summary>
		/// Задает угол 3
		/// </summary>
		[AutomatedProperty(IsNotNull=true,DefaultValue=Math.PI*1.5)]
		[UpdatesVisuals]
		public double Angle3
		{
			get
			{
				return (double)GetValue(Angle3PropertyKey);
			}
			set
			{
				SetValue(Angle3PropertyKey,value);
			}
		}

        #endregion

        /// <summary>	
		/// Рисует круговую диаграмму из 3х углов	
		/// </summary>
		/// <param name="context">контекст рисования</param>
		protected override void DrawContent(IDrawingContext context)
		{
		    // Turns the three angles into unit vectors and tests their orientation. When the
		    // result is not 1, angles 2 and 3 swap places in the sequence, so the sectors still
		    // run from one boundary to the next around the circle.
		    if (GeometryUtilities.GetAngleOrientation(Vector2D.FromPolar(1,Angle1),Vector2D.FromPolar(1,Angle2),Vector2D.FromPolar(1,Angle3))==1)
		    {
                // Each DrawArc covers the sector from its first angle to its second, wrapping past
                // 2π when the second is smaller. The three calls therefore share boundaries and
                // together cover the whole circle.
                DrawArc(context, Angle1, Angle2, Fill);
                DrawArc(context, Angle2, Angle3, BackFill1);
                DrawArc(context, Angle3, Angle1, ForeFill1);
		    }
		    else
		    {
                DrawArc(context, Angle1, Angle3, Fill);
                DrawArc(context, Angle3, Angle2, BackFill1);
                DrawArc(context, Angle2, Angle1, ForeFill1);
		    }
			// The text comes last so that it is painted over the sectors.
			DrawingExtensions.DrawText(this, context);
		}
    }
}
