/*
 * Draws a flowchart document symbol: a box whose bottom edge is a wave made of two quadratic
 * Beziers. The wave height, Displacement, also sets the bottom text margin and the position of a
 * port on the wave.
 */
using System;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Документ
    /// </summary>
    [StoredClass("FlowCharts.Document")]
    public class FlowChartDocument : TextBlockBase
    {
        /// <summary>
        /// Перекрытый отступ для текста
        /// </summary>
        public override Margins TextMargins
        {
            get 
            {
                return new Margins(4, 4, 4, Displacement);
            }
        }
		/// <summary>
		/// Величина смещения волны документа
		/// </summary>
		protected double Displacement {
			get
			{
				// Displacement is a quarter of the smaller side, so the wave is never taller than
				// a quarter of the height; a 120x80 shape gives 20.
				return Math.Min(Size.Y/4,Size.X/4);
			}
		}
        /// <summary>
        /// Рисует шейп
        /// </summary>
        /// <param name="context">Контекст рисования</param>
        protected override void DrawContent(IDrawingContext context)
        {
			double displacement = Displacement;
			// For 120x80 with displacement 20, the wave's ends and middle sit at y = 70. The
			// control points at 90 and 50 pull the curves down to a trough of exactly 80, which
			// equals Size.Y, and up to a crest of 60.
			Vector2D[] wave = new Vector2D[]
			{
				new Vector2D(0,0),
				new Vector2D(0,Size.Y-displacement/2),
                new Vector2D(Size.X/4,Size.Y - displacement / 2+displacement),
                new Vector2D(Size.X/2,Size.Y - displacement / 2),
                new Vector2D(Size.X/2+Size.X/4,Size.Y - displacement / 2-displacement),
                new Vector2D(Size.X,Size.Y - displacement / 2),
				new Vector2D(Size.X,0),
			};
			var geometry = new DrawingPathGeometry(wave[0]);
			geometry.AddLine(wave[1]);
			geometry.AddQuadraticBezier(wave[2],wave[3]);
			geometry.AddQuadraticBezier(wave[4],wave[5]);
			geometry.AddLine(wave[6]);
			DrawingExtensions.DrawGeometry(this,context,geometry);
		}
		#region copyable
		/// <summary>
		/// Регистрирует порты
		/// </summary>
        protected override void RegisterPorts()
		{
            base.RegisterPorts();
            // This is where the two curves join, (60, 70) for a 120x80 shape.
            RegisterPort("bottom", () => new Vector2D(Size.X / 2, Size.Y - Displacement/2), 90);
		}
        #endregion
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
		public FlowChartDocument()
		{
		}
        #endregion
	}
}
