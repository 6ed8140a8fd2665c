/*
 * Draws a fault-tree conditional event as an ellipse filling the shape's bounds.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// условное событие
	/// </summary>
    [StoredClass("FaultTree.ConditionalEvent")]
    public class FaultTreeConditionalEvent  : TextBlockBase                          
	{
		/// <summary>
		/// отрисовка фигуры
		/// </summary>
		/// <param name="context">контекст</param>
		protected override void DrawContent(IDrawingContext context)
		{
            // The ellipse starts at the origin and uses the full Size, so it touches all four
            // sides; a 100x40 shape gives radii of 50 and 20.
            DrawingExtensions.DrawEllipse(this,context,Vector2D.Empty,Size);
		}
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public FaultTreeConditionalEvent()
            : base()
		{
		}
        #endregion
	}
}
