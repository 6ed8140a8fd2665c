/*
 * Groups an org-chart element with a picture and a text label, and can split the group again. The
 * group relies on element order: index 0 is the main element, index 1 the picture, and index 2 the
 * label. Composite moves the element's text into a new label next to the picture. Decomposite
 * moves the text back and removes the extra two elements. The group reports the main element's
 * bounds as its own.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("OrgChart.ImageGroup")]
    public class OrgChartImageGroup : Group, IOrgChartImageGroup
    {
        public Element MainElement
        {
            get { return Elements[0]; }
            protected set { Elements[0] = value; }
        }
        public PictureBlock Picture
        {
            get { return Elements[1] as PictureBlock; }
            protected set { Elements[1] = value; }
        }
        public TextLabelBlock TextBlock
        {
            get { return Elements[2] as TextLabelBlock; }
            protected set { Elements[2] = value; }
        }

        public static bool IsMainElement(OrgChartImageGroup group, object element)
        {
            // Returns false for anything that is not an Element or that is not first in the group.
            return (element is Element) && (group.Elements.IndexOf(element as Element) == 0);
        }

        /// <summary>
        /// Elements without text give "" here, and SetText leaves them unchanged.
        /// </summary>
        private static string GetText(Element element)
        {
            if (element is TextBlockBase)
            {
                return (element as TextBlockBase).Text;
            }

            return "";
        }

        private static void SetText(Element element, string text)
        {
            if (element is TextBlockBase)
            {
                (element as TextBlockBase).Text = text;
            }
        }

        /// <summary>
        /// Layout is relative to the element's bounding box. For a box at (0,0) of size 200×100,
        /// the picture goes to (10,10) with size 70×80, and the label goes to (80,0) with size
        /// 120×100.
        /// </summary>
        public static OrgChartImageGroup Composite(Element element, PictureBlock picture)
        {
            var location = element.GetBoundingBox();
            var parent = element.Parent;
            picture.Location = location.Location + location.Size.MultiplyComponents(0.05, 0.1);
            picture.Size = location.Size.MultiplyComponents(0.35, 0.8);
            picture.ScaleMode = PictureScaleMode.Stretch;
            // The picture and label are added to the element's parent before grouping, so
            // GroupOperations.Group finds all three in the same container.
            parent.Elements.Add(picture);
            var textBlock = new TextLabelBlock();
            textBlock.Location = location.Location + location.Size.MultiplyComponents(0.4, 0.0);
            textBlock.Size = location.Size.MultiplyComponents(0.6, 1.0);
            textBlock.Text = GetText(element);
            textBlock.Fill = FillPattern.Transparent;
            textBlock.Stroke = FillPattern.Transparent;
            // Font and text colors are copied only when the element has text settings, so the
            // label looks like the original text.
            var textBlockBase = element as TextBlockBase;
            if (textBlockBase != null)
            {
                textBlock.FontFamily = textBlockBase.FontFamily;
                textBlock.FontSize = textBlockBase.FontSize;
                textBlock.IsBold = textBlockBase.IsBold;
                textBlock.IsItalic = textBlockBase.IsItalic;
                textBlock.TextFill = textBlockBase.TextFill;
                textBlock.TextBackground = textBlockBase.TextBackground;
            }
            // The element's own text is cleared so it is not shown twice; Decomposite restores it
            // from the label.
            SetText(element, "");
            
            parent.Elements.Add(textBlock);
            var group = new OrgChartImageGroup();
            // This order sets the indices that MainElement, Picture and TextBlock read.
            GroupOperations.Group(new Element[]{element, picture, textBlock}, group);
            return group;
        }

        public static Element Decomposite(OrgChartImageGroup group)
        {
            var parent = group.Parent;
            var element = group.MainElement;
            var picture = group.Picture;
            var textBlock = group.TextBlock;
            // The text is copied back while the group still exists, because the label is read
            // through the group.
            SetText(element, textBlock.Text);
            GroupOperations.UnGroup(group);
            // After ungrouping, the picture and label are back in the parent and are removed from
            // it, leaving only the main element.
            parent.Elements.Remove(picture);
            parent.Elements.Remove(textBlock);
            return element;
        }

        public override Rectangle2D GetBoundingBox()
        {
            return MainElement.GetBoundingBox();
        }

        public override Drawing.LayoutElementGroupKind LayoutElementGroupKind
        {
            get { return LayoutElementGroupKind.Group; }
        }
    }
}
