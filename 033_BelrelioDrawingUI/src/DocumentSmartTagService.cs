/*
 * Builds the smart tag menu for a document model's current selection. A read-only model gets no
 * tags. Otherwise, when exactly one drawing element is selected, a provider resolved for that
 * element adds its own items first, followed by a fixed set of clipboard, style and z-order
 * commands. Those commands are looked up by key in the model's command table and captioned through
 * the localization manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.UI
{
    public class DocumentSmartTagService :  ISmartTagService
    {
        public DocumentSmartTagService(DocumentModelBase model)
        {
            this.model = model;
        }

        private DocumentModelBase model;

        public IList<SmartTagItem> GetSmartTags()
        {
            // Read-only models get an empty list rather than the standard editing commands.
            if (model.IsReadOnly)
            {
                return new List<SmartTagItem>();
            }

            IList<SmartTagItem> items = new List<SmartTagItem>();

            // Element-specific tags are collected only for a single selection whose primary item
            // is a drawing element; a multi-selection gets only the standard tags.
            if (model.SelectionService.Selection.Count == 1
                && model.SelectionService.PrimarySelection is IDrawingElement)
            {
                model.LocalContainer.Resolve<ISmartTagsProvider>(model.SelectionService.PrimarySelection as IDrawingElement).GetSmartTags(items);
            }

            var standardTags = new List<SmartTagItem>()
            {
                    new SmartTagCommandItem(Localize("Cut"), "", model.Commands["Cut"]),
                    new SmartTagCommandItem(Localize("Copy"), "",  model.Commands["Copy"]),
                    new SmartTagCommandItem(Localize("Paste"), "", model.Commands["Paste"]),
                    new SmartTagSeparatorItem(),

                    new SmartTagCommandItem(Localize("ResetPropertiesToStyle", "Reset properties to style"), "", model.Commands["ResetToStyle"]),
                    new SmartTagSeparatorItem(),
                    
                    new SmartTagCommandItem(Localize("MoveForwards", "Move forwards"), "" , model.Commands["MoveForwards"]),
                    new SmartTagCommandItem(Localize("BringToTop", "Bring to top"), "",  model.Commands["MoveToFront"]),
                    new SmartTagCommandItem(Localize("MoveBackwards", "Move backwards"), "",  model.Commands["MoveBackwards"]),
                    new SmartTagCommandItem(Localize("PutToBack", "Put to back"), "",  model.Commands["PutToBack"])
            };

            // A separator divides the element's own tags from the standard ones. Union returns
            // distinct items under their default equality, so an item equal to an earlier one
            // appears only once.
            if (items != null && items.Count > 0)
            {
                items.Add(new SmartTagSeparatorItem());

                return items.Union(standardTags).ToList();
            }
            else
            {
                return standardTags;
            }
        }

        /// <summary>
        /// Uses the key itself as the fallback text, so Localize("Cut") asks for the SmartTags
        /// entry Cut with the default Cut.
        /// </summary>
        private String Localize(String name)
        {
            return Localize(name, name);
        }

        private String Localize(String name, String @default)
        {
            return LocalizationManager.GetString("SmartTags", name, @default);
        }
    }
}
