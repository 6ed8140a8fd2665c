/*
 * Gives a MockupLineBase exactly two resize handles, at the ends of its current orientation. The
 * provider adds a single composite adorner, and that adorner switches its handle set on each
 * access of Children.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(MockupLineBase))]
    public class MockupLineBaseAdornersProvider : AdornersProvider<MockupLineBase>
    {
        public override void GetAdorners(MockupLineBase element, IList<Adorner> adorners)
        {
            // No base adorners are added, so this composite is the element's only adorner.
            adorners.Add(new MockupLineBaseResizeAdorner(Container, element));
        }
    }

    /// <summary>
    /// Holds two prebuilt handle pairs and exposes one of them, chosen by the element's
    /// Orientation.
    /// </summary>
    public class MockupLineBaseResizeAdorner : CompositeAdorner
    {
        private MockupLineBase Element { get; set; }

        public MockupLineBaseResizeAdorner(IContainer container, MockupLineBase element)
            : base(container)
        {
            Element = element;
            CreateChildren();
        }

        #region Overrides

        /// <summary>
        /// Orientation is read on every access. Changing it swaps the handles without rebuilding
        /// anything. Every orientation other than Horizontal uses the vertical pair.
        /// </summary>
        protected override IList<Adorner> Children
        {
            get
            {
                if (Element.Orientation == Direction.Horizontal)
                {
                    return xAdorners;
                }
                else
                {
                    return yAdorners;
                }
            }
        }

        #endregion

        /// <summary>
        /// Both lists are filled once, by CreateChildren in the constructor. Both are null until
        /// then.
        /// </summary>
        List<Adorner> xAdorners;
        List<Adorner> yAdorners;

        #region Methods

        /// <summary>
        /// Must run after Element is set, because every ResizeAdorner is bound to Element.
        /// Horizontal lines get left and right centre handles. Vertical lines get bottom and top
        /// centre handles.
        /// </summary>
        protected void CreateChildren()
        {
            xAdorners = new List<Adorner>
                    {
                        new ResizeAdorner(Container, Element, ResizePoint.CenterLeft, false),
                    new ResizeAdorner(Container, Element, ResizePoint.CenterRight, false),
                    };
            yAdorners = new List<Adorner>
                    {
                        new ResizeAdorner(Container, Element, ResizePoint.BottomCenter, false),
                        new ResizeAdorner(Container, Element, ResizePoint.TopCenter, false),
                    };
        }

        #endregion
    }
}
