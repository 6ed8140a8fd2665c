using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Внешняя организация
	/// </summary>
    [StoredClass("Tqm.ExternalOrganization")]
    public class TqmExternalOrganization : SquareTextBlockBase
	{
		/// <summary>
		/// отрисовка фигуры
		/// </summary>
		/// <param name="context">контекст отрисовки</param>
		protected override void DrawContent(IDrawingContext context)
		{
            // The outer square has no inset; the inner one is inset by a fifth of Radius, giving a
            // double frame.
            DrawFullSquare(context, 0);
            DrawFullSquare(context, Radius / 5);
		}
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public TqmExternalOrganization()
            : base()
		{
		}
        #endregion
	}
}
