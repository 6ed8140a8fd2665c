/*
 * Opens a centered rich-text editor over a cycle part's TextBounds, using the part's font and
 * TextRotation, and awaits the edit.
 */
using System;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(CyclePartBase))]
    public class CyclePartBaseDesignTimeBehaviour:DesignTimeBehaviour<CyclePartBase>
    {
        public async override void ShowEditor(CyclePartBase element, string startText)
        {
        Rectangle2D b = element.TextBounds;
        Rectangle2D bounds=b;
        // The bounds are recentred on the origin and Translate moves them to the text center. For
        // example, location (10,20) with size 40x30 gives (-20,-15) and a translate of (30,35).
        bounds.Location=-b.Size/2;
        await RichTextEditorUtilities.EditText(this.Container, element, new BoundedRichTextEditorParameters
           {
               Translate = b.Location + b.Size / 2,
               Angle =element.TextRotation,
               Font = element.GetFont(),
               Bounds =bounds,
               VerticalAlignment = VAlign.Center,
               TextAlign = TextAlign.Center
           }, startText);
        }
    }
}
