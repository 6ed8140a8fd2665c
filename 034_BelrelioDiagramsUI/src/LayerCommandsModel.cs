using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The layers pane's commands on the layers of the current page: new layers go on top and
    /// become the current layer, where new elements go.
    /// </summary>
    public class LayerCommandsModel : ChildViewModel<DocumentModel>
    {
        public LayerCommandsModel(IContainer container, DocumentModel parent)
            : base(container, parent)
        {
            ParentModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Page")
                {
                    UpdateCommands();
                }
            };
        }

        private Page Page
        {
            get { return ParentModel.Page; }
        }

        [Command]
        public void AddLayer()
        {
            Layer layer = new Layer();
            layer.Name = LS.GetString("Layers", "Layer", "Layer") + " " + (Page.Elements.OfType<Layer>().Count() + 1);
            Page.Elements.Add(layer);
            Page.CurrentLayer = layer;
            UpdateCommands();
        }

        /// <summary>
        /// The copy is made by writing the layer out and reading it back, as pages are duplicated,
        /// and goes right above the layer it copies.
        /// </summary>
        [Command]
        public void DuplicateLayer()
        {
            var serialization = ParentModel.SerializationService;
            Layer layer = (Layer)serialization.ReadFromString(serialization.WriteToString(Page.CurrentLayer));
            layer.Name += " Copy";
            Page.Elements.Insert(Page.Elements.IndexOf(Page.CurrentLayer) + 1, layer);
            Page.CurrentLayer = layer;
            UpdateCommands();
        }

        public bool DuplicateLayerIsEnabled()
        {
            return Page != null && Page.CurrentLayer != null;
        }

        /// <summary>
        /// Removes the current layer with its elements; the top layer left, if any, becomes current.
        /// </summary>
        [Command]
        public void RemoveLayer()
        {
            ParentModel.SelectionService.Clear();
            Page.Elements.Remove(Page.CurrentLayer);
            Page.CurrentLayer = Page.Elements.OfType<Layer>().LastOrDefault();
            UpdateCommands();
        }

        public bool RemoveLayerIsEnabled()
        {
            return Page != null && Page.CurrentLayer != null;
        }
    }
}
