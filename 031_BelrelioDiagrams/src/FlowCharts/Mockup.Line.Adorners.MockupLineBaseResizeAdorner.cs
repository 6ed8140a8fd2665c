using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Gives a line mockup two resize handles, at the ends along its orientation. Both handle pairs
    /// are built once. The Children getter picks between them each time it is read.
    /// </summary>
    public class MockupLineBaseResizeAdorner : CompositeAdorner
    {
        /// <summary>
        /// The line whose Orientation selects the handle set.
        /// </summary>
        private MockupLineBase Element;
        /// <summary>
        /// Left and right centre handles, used when the line is horizontal.
        /// </summary>
        private List<Adorner> xAdorners;
        /// <summary>
        /// Bottom and top centre handles, used for any non-horizontal orientation.
        /// </summary>
        private List<Adorner> yAdorners;

        public MockupLineBaseResizeAdorner(IContainer container, MockupLineBase element) : base(container)
        {
            this.Element = element;
            this.CreateChildren();
        }

        /// <summary>
        /// Evaluated on every read, so a change of Orientation switches handles without rebuilding
        /// the adorner.
        /// </summary>
        protected override IList<Adorner> Children
        {
            get
            {
                if (this.Element.Orientation == Direction.Horizontal)
                    return this.xAdorners;
                return this.yAdorners;
            }
        }

        /// <summary>
        /// Runs once from the constructor; the lists must exist before Children is read.
        /// </summary>
        protected void CreateChildren()
        {
            this.xAdorners = new List<Adorner>
            {
                new ResizeAdorner(this.Container, this.Element, ResizePoint.CenterLeft, false, null),
                new ResizeAdorner(this.Container, this.Element, ResizePoint.CenterRight, false, null)
            };
            this.yAdorners = new List<Adorner>
            {
                new ResizeAdorner(this.Container, this.Element, ResizePoint.BottomCenter, false, null),
                new ResizeAdorner(this.Container, this.Element, ResizePoint.TopCenter, false, null)
            };
        }
    }
}
