/*
 * Sizes a MockupList when it is dropped, using its text block and its labels.
 */
using System;
using Belrelio.Drawing;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(MockupList))]
    public class MockupListInitializer : Initializer<MockupList>
    {
        public override void Drop(MockupList element, Vector2D point)
        {
            base.Drop(element, point);      
            FontAnalyzerProvider fontAnalyzerProvider = new FontAnalyzerProvider();
            Vector2D blockSize = fontAnalyzerProvider.GetMultilineBlockSize(element.Text, element.GetFont());
            var items  =  element.GetLabels();
            // Height is 25 per label. Width adds 30, plus 20 per '>' and 40 per '|', each counted
            // in the label with the most of that character. Example: 3 labels, a 100 by 40 block,
            // at most one '>' and two '|' give 230 by max(75, 60) = 75. An empty label list makes
            // Max throw.
            double height = items.Count * 25;
            double width = blockSize.X + 30 + items.Max(e => e.Count(c => c == '>')) * 20 + items.Max(e => e.Count(c => c == '|')) * 40;
            element.Size = new Vector2D(width, Math.Max(height, blockSize.Y + 20));
        }
    }
}
