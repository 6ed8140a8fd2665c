/*
 * Draws one part of a composite SDL block as its bounds rectangle, filled first and then outlined.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Класс - разделённая прямоугольная часть
	/// </summary>
    [StoredClass("Sdl.DividedPart")]
    public class SdlDividedPart : ScalableCompositeBlockPart 
    {
		/// <summary>
		/// отрисовка фигуры
		/// </summary>
		/// <param name="context">контекст отрисовки</param>
		protected override void DrawContent(IDrawingContext context)
		{
            var bounds = Bounds;

            // Fills the bounds with the part's Fill using a transparent pen, so only the fill is
            // painted here.
            context.DrawRectangle(bounds.Location, bounds.Size, 0, Fill, Pen.Transparent);
            // The outline is drawn separately, as a closed polyline through the four corners.
            DrawingExtensions.DrawClosedPolyLine(this, context, bounds.TopLeft, bounds.TopRight, bounds.BottomRight, bounds.BottomLeft);
        }
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public SdlDividedPart()
            : base()
		{
		}
        #endregion
	}
}
