/*
 * Draws an SDL create-request symbol as a square-cornered rectangle split into three bands by two
 * full-width lines.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Запрос на создание процесса
    /// </summary>
    [StoredClass("Sdl.CreateRequest")]
    public class SdlCreateRequest : TextBlockBase
    {

        /// <summary>
        /// Перекрываем onDraw
        /// </summary>
        /// <param name="context">контекст рисования</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // A corner radius of 0 gives square corners.
            DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size, 0);
            //now lines
            DrawingExtensions.DrawLine(this, context, Size.MultiplyComponents(0, 0.25), Size.MultiplyComponents(1, 0.25));
            // The lines sit at a quarter and three quarters of the height, 20 and 60 on an 80-high
            // shape, so the middle band is half the height.
            DrawingExtensions.DrawLine(this, context, Size.MultiplyComponents(0, 0.75), Size.MultiplyComponents(1, 0.75));
        }
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public SdlCreateRequest()
        {
        }
        #endregion
    }
}
