using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The layout expects the elements in this order: main element at 0, picture at 1, text label
    /// at 2.
    /// </summary>
    [StoredClass("OrgChart.ImageGroup")]
    public class OrgChartImageGroup:Group, IOrgChartImageGroup
    {
        public static bool IsMainElement(OrgChartImageGroup group, object element)
        {
            return element is Element && group.Elements.IndexOf((Element) element) == 0;
        }

        public Element MainElement
        {
            get => Elements[0];
            protected set => Elements[0] = value;
        }

        public PictureBlock Picture
        {
            get => Elements[1] as PictureBlock;
            protected set => Elements[1] = value;
        }

        public TextLabelBlock TextBlock
        {
            get => Elements[2] as TextLabelBlock;
            protected set => Elements[2] = value;
        }

        private static string GetText(Element element)
        {
            if (element is TextBlockBase)
                return (element as TextBlockBase).Text;
            return "";
        }

        private static void SetText(Element element, string text)
        {
            if (element is TextBlockBase)
                (element as TextBlockBase).Text = text;
        }

        /// <summary>
        /// Copies the label text to the main element, ungroups, then removes the picture and label.
        /// The parent is read first because ungrouping detaches the group.
        /// </summary>
        public static Element Decomposite(OrgChartImageGroup group)
        {
            var aParent = group.Parent;
            var aMainElement = group.MainElement;
            var aPicture = group.Picture;
            var aTextBlock = group.TextBlock;
            SetText(aMainElement, aTextBlock.Text);
            group.UnGroup();
            aParent.Elements.Remove(aPicture);
            aParent.Elements.Remove(aTextBlock);
            return aMainElement;
        }
        /// <summary>
        /// Bounds ignore the picture and label, so the layout sizes the node by its main element
        /// only.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            return MainElement.GetBoundingBox();
        }

        public override LayoutElementGroupKind LayoutElementGroupKind => LayoutElementGroupKind.Node;

    }
}
