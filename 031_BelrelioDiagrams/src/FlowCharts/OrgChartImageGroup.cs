/*
 * Wraps an org chart element together with a picture and a text label in one group that takes the
 * element's place. The members sit at fixed indexes: 0 is the main element, 1 the picture, 2 the
 * label. Composite builds the group and moves the element's text onto the label. Decomposite
 * copies the text back, ungroups, removes the picture and the label, and returns the element.
 * Bounds and layout treat the whole group as its main element, a single node.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("OrgChart.ImageGroup")]
    public class OrgChartImageGroup:Group, IOrgChartImageGroup
    {
        public static bool IsMainElement(OrgChartImageGroup group, object element)
        {
            // True only for the group's first member; anything that is not an Element gives false.
            return element is Element && group.Elements.IndexOf((Element) element) == 0;
        }

        /// <summary>
        /// These accessors read fixed indexes, so they depend on the member order set up by
        /// Composite. Picture and TextBlock give null when the member at that index has another
        /// type.
        /// </summary>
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
            // Elements without text read as empty, and SetText ignores them.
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
        /// Groups the element with the picture on its left and a label on its right that takes the
        /// element's text; the group takes the element's place in its parent.
        /// </summary>
        public static OrgChartImageGroup Composite(Element element, PictureBlock picture)
        {
            var location = element.GetBoundingBox();
            var parent = element.Parent;
            // Fractions of the element's box: the picture sits 5% in and 10% down and is 35% × 80%
            // of the box; the label spans from 40% across to the right edge over the full height.
            // For a 200 × 100 box at the origin, the picture is 70 × 80 at (10, 10) and the label
            // is 120 × 100 at (80, 0).
            picture.Location = location.Location + location.Size.MultiplyComponents(0.05, 0.1);
            picture.Size = location.Size.MultiplyComponents(0.35, 0.8);
            picture.ScaleMode = PictureScaleMode.Stretch;
            var textBlock = new TextLabelBlock();
            textBlock.Location = location.Location + location.Size.MultiplyComponents(0.4, 0.0);
            textBlock.Size = location.Size.MultiplyComponents(0.6, 1.0);
            textBlock.Text = GetText(element);
            textBlock.Fill = FillPattern.Transparent;
            textBlock.Stroke = FillPattern.Transparent;
            // Font styling is copied only when the element is itself a text block.
            if (element is TextBlockBase textBlockBase)
            {
                textBlock.FontFamily = textBlockBase.FontFamily;
                textBlock.FontSize = textBlockBase.FontSize;
                textBlock.IsBold = textBlockBase.IsBold;
                textBlock.IsItalic = textBlockBase.IsItalic;
                textBlock.TextFill = textBlockBase.TextFill;
                textBlock.TextBackground = textBlockBase.TextBackground;
            }
            // The text moves from the element to the label, so it does not show twice.
            SetText(element, "");

            var group = new OrgChartImageGroup();
            // The index is read before Remove, and the group is inserted at that index, so it
            // keeps the element's place among its siblings.
            int index = parent.Elements.IndexOf(element);
            parent.Elements.Remove(element);
            parent.Elements.Insert(index, group);
            // The order sets the fixed element order that the accessors read.
            group.Elements.Add(element);
            group.Elements.Add(picture);
            group.Elements.Add(textBlock);
            return group;
        }

        public static Element Decomposite(OrgChartImageGroup group)
        {
            var aParent = group.Parent;
            var aMainElement = group.MainElement;
            var aPicture = group.Picture;
            var aTextBlock = group.TextBlock;
            // The text goes back to the main element while the label can still be reached through
            // the group.
            SetText(aMainElement, aTextBlock.Text);
            group.UnGroup();
            // After ungrouping, the picture and the label are removed from the former parent's
            // elements; only the main element is returned.
            aParent.Elements.Remove(aPicture);
            aParent.Elements.Remove(aTextBlock);
            return aMainElement;
        }
        public override Rectangle2D GetBoundingBox()
        {
            // Composite places the picture and the label inside the element's box, so the main
            // element's box covers the whole group.
            return MainElement.GetBoundingBox();
        }

        public override LayoutElementGroupKind LayoutElementGroupKind => LayoutElementGroupKind.Node;

    }
}
