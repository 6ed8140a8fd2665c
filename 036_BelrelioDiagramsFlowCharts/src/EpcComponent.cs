using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Перазен
	/// </summary>
    [StoredClass("Epc.Component")]
    public class EpcComponent : TextBlockBase 
	{
		/// <summary>
		/// Отрисовка перазена
		/// </summary>
		/// <param name="context">контекст отрисовки</param>
		protected override void DrawContent(IDrawingContext context)
		{
			// The corner radius is fixed at 10 and does not scale with size.
			DrawingExtensions.DrawRectangle(this,context,Vector2D.Empty,Size,10);
		}
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public EpcComponent()
            : base()
		{
		}
        #endregion
	}
}
