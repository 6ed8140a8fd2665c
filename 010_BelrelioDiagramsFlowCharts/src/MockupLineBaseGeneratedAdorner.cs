/*
 * Supplies resize handles for the two ends of a mockup line, chosen by its Orientation:
 * centre-left and centre-right for Horizontal, bottom-centre and top-centre for Vertical. The
 * triggers string goes to the base unchanged.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public class MockupLineBaseGeneratedAdorner : CompositeAdorner
    {
        public MockupLineBaseGeneratedAdorner(IContainer container, MockupLineBase element, string triggers) : base(container, element, triggers)
        {
        }


        protected override IList<Adorner> CreateChildrenCore()
        {
            var list = new List<Adorner>();
            // An Orientation other than Horizontal or Vertical matches no case and yields an empty
            // list.
            switch (((MockupLineBase)Element).Orientation)
            {
                case Direction.Horizontal:
                    list.Add(new ResizeAdorner(this.Container, this.Element, ResizePoint.CenterLeft, false, null));
                    list.Add(new ResizeAdorner(this.Container, this.Element, ResizePoint.CenterRight, false, null));
                    break;

                case Direction.Vertical:
                    list.Add(new ResizeAdorner(this.Container, this.Element, ResizePoint.BottomCenter, false, null));
                    list.Add(new ResizeAdorner(this.Container, this.Element, ResizePoint.TopCenter, false, null));
                    break;
            }
            return list;
        }
    }
}
