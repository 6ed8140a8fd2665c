using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// объединение
	/// </summary>
    [StoredClass("FlowCharts.Merge")]
    public class FlowChartMerge : TextBlockBase
    {
		/// <summary>
		/// Собственно шейп
		/// </summary>
		/// <param name="context">контекст рисования</param>
		protected override void DrawContent(IDrawingContext context)
		{
			// An inverted triangle with its point at the bottom centre.
			Vector2D[] trangle = new Vector2D[]
			{
				new Vector2D(0,0),
				new Vector2D(Size.X,0),
				new Vector2D(Size.X/2,Size.Y)
			};
			DrawingExtensions.DrawPolygon(this,context,trangle);
		}
		#region copyable
		/// <summary>
		/// Регистрирует порты
		/// </summary>
        protected override void RegisterPorts()
		{
            base.RegisterPorts();
            // The ports sit at the midpoints of the slanted sides, a quarter of the width in from
            // each edge, halfway down.
            RegisterPort("left", () => new Vector2D(Size.X/4,Size.Y/2), 180.0);
            RegisterPort("right",() => new Vector2D(3*Size.X/4,Size.Y/2), 0.0);
		}
        #endregion
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public FlowChartMerge()
            : base()
		{
		}
        #endregion
	}
}
