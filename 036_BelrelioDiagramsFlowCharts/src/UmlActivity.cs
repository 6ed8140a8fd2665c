/*
 * A UML activity node: one rectangle over the full block, passing 10 as the last argument, as
 * EpcMainProcess does.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Activity")]
    public class UmlActivity : TextBlockBase
    {
        protected override void DrawContent(Belrelio.Drawing.IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 10);
        }
    }
}
