using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// функция полного качества в своей части диаграммы	
    /// </summary>
    [StoredClass("Tqm.TwoPartFunctionPart")]
    public class TqmTwoPartFunctionPart: ScalableCompositeBlockPart 
    {	

		/// <summary>	
		/// Рисует себя	
		/// </summary>
		/// <param name="context">контекст рисования</param>
        protected override void DrawContent(Belrelio.Drawing.IDrawingContext context)
		{
            // The border comes from GetRoundBorderGeometry with true; the part draws nothing
            // beyond that one geometry, so any extra decoration belongs here.
            DrawingExtensions.DrawGeometry(this, context, GetRoundBorderGeometry(true));
        }
        #region конструктор        
        /// <summary>
        /// Конструктор
        /// </summary>
        public TqmTwoPartFunctionPart()
            : base()
		{
        }
        #endregion
    }
}
