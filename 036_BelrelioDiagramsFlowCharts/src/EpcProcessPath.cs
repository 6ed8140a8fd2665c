/*
 * Draws an EPC process-path shape: a rectangle at 80% of the size, overlapped by an arrow-like
 * polygon pointing right. It also adds a "right" port at the arrow's tip.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Путь процесса
	/// </summary>
    [StoredClass("Epc.ProcessPath")]
    public class EpcProcessPath : TextBlockBase
    {
		/// <summary>
		/// отрисовка пути процесса
		/// </summary>
		/// <param name="context">контекст отрисовки</param>
		protected override void DrawContent(IDrawingContext context)
		{
			// The rectangle covers only the top-left 80% of the shape; a 100x50 shape gets an
			// 80x40 rectangle.
			DrawingExtensions.DrawRectangle(this,context,Vector2D.Empty,Size*0.8,0);
            // The polygon runs along the bottom to the tip at (1, 0.6) of Size, which is (100, 30)
            // for a 100x50 shape, and then goes back up inside the rectangle's right edge.
            DrawingExtensions.DrawPolygon(
                this,
                context,
                new Vector2D(0.2, 0.8).MultiplyComponents(Size),
                new Vector2D(0.3, 1).MultiplyComponents(Size),
                new Vector2D(0.8, 1).MultiplyComponents(Size),
                new Vector2D(1, 0.6).MultiplyComponents(Size),
                new Vector2D(0.8, 0.2).MultiplyComponents(Size),
                new Vector2D(0.8, 0.8).MultiplyComponents(Size)
            );
        }
		#region copyable
		/// <summary>
		/// Регистрирует порты
		/// </summary>
        protected override void RegisterPorts()
		{
            base.RegisterPorts();
            // This is the same relative point as the arrow tip, passed as a lambda so that it
            // reads Size when called rather than at registration.
            RegisterPort("right", () => new Vector2D(1, 0.6).MultiplyComponents(Size), 0);
		}
        #endregion
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public EpcProcessPath()
            : base()
		{
		}
        #endregion
	}
}
