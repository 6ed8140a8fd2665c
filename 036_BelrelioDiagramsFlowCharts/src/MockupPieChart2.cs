using System;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// двухсекторная круговая диаграмма
    /// </summary>
    [StoredClass("Mockup.PieChart2")]
    public class MockupPieChart2 : MockupBase
    {
		/// <summary>
		/// Ключ использования категории "угол 1"	
		/// </summary>
		public static readonly AutomatedPropertyKey Angle1PropertyKey = new AutomatedPropertyKey();
        /// <summary>
        /// Ключ использования категории "угол 2"
        /// </summary>
        public static readonly AutomatedPropertyKey Angle2PropertyKey = new AutomatedPropertyKey();

        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public MockupPieChart2()
        {
            // Text goes under the chart so it does not cover the pie.
            TextPlacement = TextPlacement.Bottom;
        }
        #endregion

        #region свойства
		/// <summary>
		/// Задает угол 1
		/// </summary>
		[AutomatedProperty(IsNotNull=true,DefaultValue=0d)]
		[UpdatesVisuals]
		public double Angle1
		{
			get
			{
				return (double)GetValue(Angle1PropertyKey);
			}
			set
			{
				SetValue(Angle1PropertyKey,value);
			}
		}
		/// <summary>
		/// Задает угол 2
		/// </summary>
		[AutomatedProperty(IsNotNull=true,DefaultValue=Math.PI*0.75)]
		[UpdatesVisuals]
		public double Angle2
		{
			get
			{
				return (double)GetValue(Angle2PropertyKey);
			}
			set
			{
				SetValue(Angle2PropertyKey,value);
			}
		}

        #endregion

        /// <summary>	
		/// Рисует круговую диаграмму из 2х углов	
		/// </summary>
		/// <param name="context">контекст рисования</param>
		protected override void DrawContent(IDrawingContext context)
		{
            // The two sectors together cover the full circle: the first from Angle1 to Angle2, the
            // second back from Angle2 to Angle1.
            DrawArc(context, Angle1, Angle2, Fill);
            DrawArc(context, Angle2, Angle1, BackFill1);
            DrawingExtensions.DrawText(this, context);
		}
		/// <summary>
		/// Рисует дугу
		/// </summary>
		/// <param name="context">контекст рисования</param>
		/// <param name="fromAngle">угол от которого рисуем дугу</param>
		/// <param name="toAngle">угол до которого рисуем дугу</param>
		/// <param name="fill">заливка для дуги</param>
		protected void DrawArc(IDrawingContext context, double fromAngle, double toAngle, FillPattern fill)
		{
		    // The radius fits the smaller side; the pie is centred in the shape.
		    double radius = Math.Min(Size.X, Size.Y) / 2;
            DrawingPathGeometry geometry = new DrawingPathGeometry(Size / 2, true, true);
		    var direction = DrawingSweepDirection.Clockwise;
            double endAngle = toAngle;
            // Wraps the end past the start by a full turn so the span is measured going forward;
            // from 5 to 1 radians the span is about 2.28.
            if (toAngle < fromAngle)
            {
                endAngle += 2 * Math.PI;
            }
            // A span above pi needs the large-arc flag or the arc would take the short way round.
            bool isLargeArc = (endAngle - fromAngle) > Math.PI;
            // When the ends are swapped the arc runs counter-clockwise so it still covers the same
            // sector.
            if (fromAngle > toAngle)
            {
                var temp = fromAngle;
                fromAngle = toAngle;
                toAngle = temp;
                direction = DrawingSweepDirection.CounterClockwise;
            }
            // The path starts at the centre and runs out to the start of the arc, closing a pie
            // slice.
            geometry.AddLine(Size / 2 + Vector2D.FromPolar(radius,fromAngle));
            geometry.AddArc(new Vector2D(radius, radius),0, isLargeArc,direction,Size / 2 + Vector2D.FromPolar(radius, toAngle));
            DrawingExtensions.DrawGeometry(this, context, geometry,fill);
		}
    }
}
