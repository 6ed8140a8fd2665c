using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    // various section to upgrade primitives of a diagram document
    public static class DocumentUpgradeHelper
    {
        /// <summary>
        /// Brings a document up to date in place: it gets at least one page, the first page has a
        /// name, and the theme and document type are set. Then each page is upgraded.
        /// </summary>
        public static void UpgradeDocument(Document document)
        {
            // let's make sure we've got at least one page on the document
            if (document.Pages.Count == 0)
            {
                Page page = new Page() {Name = "Page 1"};
                document.Pages.Add(page);
            }
            else if (string.IsNullOrWhiteSpace(document.Pages[0].Name))
                document.Pages[0].Name = "Page 1";

            // update the theme
            if (document.Theme == null)
            {
                // create a new theme
                document.Theme = ThemeBuilder.BuildDefaultTheme();
            }
            else
                ThemeBuilder.AddUnknownStyles(document.Theme);

            // update the document type (there could be situations with a
            // document that doesn't have a valid document type)
            if (document.DocumentType == null)
                document.DocumentType = new GeneralDocumentType();

            // ok, the theme is up to date now let's make sure all pages have at least one layer and
            // that all elements and styles are updated to the current versions
            foreach (Page p in document.Pages)
                UpgradePage(p);
        }

        /// <summary>
        /// Makes sure every page's top level holds only layers, then upgrades the contents of each
        /// composite element.
        /// </summary>
        private static void UpgradePage(Page page)
        {
            // move all elements that are not layers into a new layer
            List<Element> toRemove = page.Elements.Where(e => e.GetType() != typeof(Layer)).ToList();

            // Pages that already hold only layers are left as they are; a page with no elements at
            // all still gets an empty layer so it ends up with at least one.
            if (toRemove.Count > 0 || page.Elements.Count == 0)
            {
                Layer layer = new Layer { Name = "Layer 1"};
                foreach (Element e in toRemove)
                {
                    // Elements are moved one by one rather than cleared so that anything that
                    // already is a Layer stays on the page.
                    page.Elements.Remove(e);
                    layer.Elements.Add(e);
                }
                page.Elements.Add(layer);
                page.CurrentLayer = layer;
            }

            foreach (Element element in page.Elements)
            {
                if (element is ICompositeDrawingElement)
                    UpgradeCollection(element as ICompositeDrawingElement);
            }
        }

        /// <summary>
        /// Walks the tree depth-first, turns each Beziergon into a PathShapeBlock in the same
        /// position, and gives an id to any connection point that lacks one.
        /// </summary>
        private static void UpgradeCollection(ICompositeDrawingElement composite)
        {
            Dictionary<Element, Element> replacedElements = null;
            foreach (IDrawingElement d in composite.Elements)
            {
                if (d is ICompositeDrawingElement)
                    UpgradeCollection(d as ICompositeDrawingElement);

                else if (d is Beziergon)
                {
                    Beziergon b = d as Beziergon;
                    // convert from Beziergon to PathShape
                    PathShapeBlock pathShape = new PathShapeBlock()
                    {
                        Name = b.Name,
                        StyleName = b.StyleName,
                        Hyperlink = b.Hyperlink,
                        IsClosed = b.IsClosed,
                        IsLayoutObstacle = b.IsLayoutObstacle,
                        IsLocked = b.IsLocked,
                        IsVisible = b.IsVisible,
                        Notes = b.Notes
                    };
                    // Standard ports are created before the style copy and the figures, matching
                    // the layout of a new path shape.
                    CustomConnectionPoint.CreateStandardPorts(pathShape);
                    StyleHelper.CopyStyle(b, pathShape);

                    PathShapeFigure figure = new PathShapeFigure();
                    foreach (BeziergonPoint p in b.Points)
                    {
                        figure.Points.Add(new PathShapePoint { 
                            Mode = p.Mode, NextControlOffset = p.NextControlPointDisplacement,PreviousControlOffset = p.PreviousControlPointDisplacement,Position = p.Position });
                    }
                    pathShape.Figures.Add(figure);

                    // The dictionary is created only on the first conversion, so collections
                    // without Beziergons allocate nothing.
                    if (replacedElements == null)
                        replacedElements = new Dictionary<Element, Element>();

                    replacedElements.Add(b, pathShape);
                }

                // This check is separate from the Beziergon branch, so a Beziergon's own points
                // get ids before it is replaced.
                if (d is ISupportCustomConnectionPoints)
                {
                    foreach (CustomConnectionPoint p in ((ISupportCustomConnectionPoints)d).CustomConnectionPoints)
                    {
                        // Points without an id get a fresh Guid, so ids already set stay stable.
                        if (String.IsNullOrWhiteSpace(p.Id))
                            p.Id = Guid.NewGuid().ToString(); 
                    }
                }
            }

            // replace the elements converted to the new type with
            // the corresponding new elements
            if (replacedElements != null)
            {
                // Replacement runs after the loop because changing composite.Elements while
                // enumerating it would break the foreach. Insert at the old index keeps the
                // z-order.
                foreach (Element e in replacedElements.Keys)
                {
                    int index = composite.Elements.IndexOf(e);
                    composite.Elements.Remove(e);
                    composite.Elements.Insert(index, replacedElements[e]);
                }
            }
        }
    }
}
