/*
 * Sets up editing for mockup line shapes and bars. A dropped line is stretched along its
 * orientation. Its default adorners are replaced by one generated adorner, built with
 * "Orientation" as its trigger, that yields a pair of resize handles on the ends of that axis.
 * Bars get three smart-tag commands that switch their kind, followed by a separator and then the
 * base tags.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(MockupLineBase))]
    public class MockupLineBaseInitializer: Initializer<MockupLineBase>
    {
        public override void Drop(MockupLineBase element, Vector2D point)
        {
            base.Drop(element, point);
            // The new size is built from the orientation, three times the element's current extent
            // along that orientation, and 20.
            element.Size = new Vector2D(element.Orientation, element.Size[element.Orientation] * 3, 20);
        }
    }

    [AdornersProvider(typeof(MockupLineBase))]
    public class MockupLineBaseAdornersProvider : AdornersProvider<MockupLineBase>
    {
        public override void GetAdorners(MockupLineBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // Clearing after the base call discards whatever the base added, leaving only the
            // generated adorner.
            adorners.Clear();
            adorners.Add(new MockupLineBaseGeneratedAdorner(Container, element, "Orientation"));
        }
    }

    public class MockupLineBaseGeneratedAdorner : GeneratedAdorner
    {
        public MockupLineBaseGeneratedAdorner(IContainer container, MockupLineBase element, string triggers)
            :base (container, element, triggers)
        {
        }

        public override IList<Adorner> Generate()
        {
            var result = new List<Adorner>();
            // The "as" cast yields null if Element is not a MockupLineBase, and reading
            // Orientation then throws. Any orientation other than the two cases returns an empty
            // list.
            switch ((Element as MockupLineBase).Orientation)
            {
                case Direction.Horizontal:
                    // Handles sit only at the two ends along the axis, so the line can be
                    // lengthened but not thickened.
                    result.Add(new ResizeAdorner(Container, Element, ResizePoint.CenterLeft, false, null));
                    result.Add(new ResizeAdorner(Container, Element, ResizePoint.CenterRight, false, null));
                    break;
                case Direction.Vertical:
                    result.Add(new ResizeAdorner(Container, Element, ResizePoint.BottomCenter, false, null));
                    result.Add(new ResizeAdorner(Container, Element, ResizePoint.TopCenter, false, null));
                    break;
            }
            return result;
        }
    }

    [SmartTagsProvider(typeof(MockupBar))]
    public class MockupBarSmartTagProvider : MockupSmartTagProvider<MockupBar>
    {
        public override void GetSmartTags(MockupBar element, IList<SmartTagItem> items)
        {
            // Each lambda captures the element and sets its Kind when the command runs.
            items.Add(new SmartTagCommandItem(Localize("ButtonBar"), "", () => { element.Kind = MockupBarKind.ButtonBar; }));
            items.Add(new SmartTagCommandItem(Localize("MenuBar"), "", () => { element.Kind = MockupBarKind.MenuBar; }));
            items.Add(new SmartTagCommandItem(Localize("LinkBar"), "", () => { element.Kind = MockupBarKind.LinkBar; }));
            items.Add(new SmartTagSeparatorItem());
            base.GetSmartTags(element, items);
        }
    }
}
