/*
 * Replaces the base resize handles of a line mockup with the orientation-aware composite adorner
 * and keeps all other base adorners.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(MockupLineBase))]
    public class MockupLineBaseAdornersProvider : AdornersProvider<MockupLineBase>
    {
        public override void GetAdorners(MockupLineBase element, IList<Adorner> adorners)
        {
            // The base writes into a scratch list so its resize adorners can be filtered out
            // before anything reaches the caller's list.
            List<Adorner> adorn = new List<Adorner>();
            base.GetAdorners(element, adorn);
            foreach (var item in adorn)
            {
                if (item is not ResizeAdorner)
                    adorners.Add(item);
            }
            // Appended last, after the kept base adorners.
            adorners.Add(new MockupLineBaseResizeAdorner(this.Container, element));
        }
    }
}
