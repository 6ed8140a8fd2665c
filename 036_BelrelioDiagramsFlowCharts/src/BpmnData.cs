using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Значение, передаваемое между активностями
	/// </summary>
    [StoredClass("Bpmn.Data")]
    public class BpmnData : BpmnDataBase
    {
        /// <summary>
		/// Рисует себя	
		/// </summary>
		/// <param name="context">контекст рисования</param>
		protected override void DrawContent(IDrawingContext context)
		{
            // All drawing is delegated to the base class's DrawShape.
            DrawShape(context);
		}
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public BpmnData()
            : base()
        {
        }
        #endregion
    }
}
