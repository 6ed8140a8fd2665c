using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;


namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Оправка сигнала
	/// </summary>
    [StoredClass("Uml.SignalSend")]
    public class UmlSignalSend : TextBlockBase
    {
        /// <summary>
        /// Относительное смещение в сравнении со всей картинкой
        /// </summary>
        protected double RelativeDisplacement
        {
            // Fraction of the width taken by the pointed right end; with width 100 the point
            // starts at X 80.
            get { return 0.2; }
        }
        /// <summary>
        /// Сама на чертилась	
        /// </summary>
        /// <param name="context">контекст рисования</param>
		protected override void DrawContent(IDrawingContext context)
		{
            // A pentagon: rectangle on the left with its right end brought to a point at
            // mid-height.
            DrawingExtensions.DrawPolygon(this, context,
                new Vector2D(0, 0),
                    Size.MultiplyComponents(1 - RelativeDisplacement, 0),
                    Size.MultiplyComponents(1, 0.5),
                    Size.MultiplyComponents(1 - RelativeDisplacement, 1),
                    Size.MultiplyComponents(0, 1)
                );
		}
        #region конструктор
        public UmlSignalSend()
            : base()
        {
        }
        #endregion
	}
}
