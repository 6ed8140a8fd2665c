/*
 * Draws a BPMN data element by handing its whole content drawing to the inherited DrawShape.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Serialization.StoredClass("Bpmn.Data")]
    public class BpmnData : BpmnDataBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawShape(context);
        }
    }
}
