/*
 * The toolbox editor pane's view model passes each command, enabled check and selection to the
 * designer's toolbox model, and turns that model's change notices into notices for its own
 * properties. Captions come from a strings object that reads localized text and falls back to
 * English defaults. Property reads go through ParentModel each time, but the change handler is
 * attached only once, to the toolbox model that exists at construction.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The toolbox editor pane: edits the categories and items of the user defined toolbox group
    /// through the designer's toolbox model.
    /// </summary>
    public class ToolboxEditorModel : ChildViewModel<DesignerModel>
    {
        public ToolboxEditorModel(IContainer container, DesignerModel parent)
            : base(container, parent)
        {
            Strings = new ToolboxEditorStrings();
            // The handler maps each toolbox model property name to the pane properties that read
            // it. Names not listed raise nothing of their own.
            ToolboxModel.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    // A category change raises both SelectedCategory and StencilItems, because
                    // StencilItems reads the model's item list, which the category change can
                    // alter.
                    case "CurrentCategory":
                        RaisePropertyChanged(nameof(SelectedCategory));
                        RaisePropertyChanged(nameof(StencilItems));
                        break;
                    case "Items":
                        RaisePropertyChanged(nameof(StencilItems));
                        break;
                    case "CurrentItem":
                        RaisePropertyChanged(nameof(SelectedStencil));
                        break;
                    case "CurrentGroup":
                        RaisePropertyChanged(nameof(Toolbox));
                        break;
                }
                // Runs after every notice, listed or not, so command state is refreshed on any
                // property change of the toolbox model.
                UpdateCommands();
            };
        }

        public ToolboxEditorStrings Strings { get; private set; }

        public ToolboxModel ToolboxModel
        {
            // Not cached: each read asks the parent, so the pane's getters and commands use
            // whatever toolbox model the designer holds at that moment.
            get { return ParentModel.ToolboxModel; }
        }

        /// <summary>
        /// The group whose categories are edited.
        /// </summary>
        public ToolboxGroup Toolbox
        {
            get { return ToolboxModel.CurrentGroup; }
        }

        public ToolboxCategory SelectedCategory
        {
            get { return ToolboxModel.CurrentCategory; }
            // Selection is stored only in the toolbox model; the pane's notice comes back through
            // the handler above when the model raises CurrentCategory.
            set { ToolboxModel.CurrentCategory = value; }
        }

        public IList<ToolboxItem> StencilItems
        {
            get { return ToolboxModel.Items; }
        }

        public ToolboxItem SelectedStencil
        {
            get { return ToolboxModel.CurrentItem; }
            set { ToolboxModel.CurrentItem = value; }
        }

        [Command]
        public void AddCategory()
        {
            ToolboxModel.AddCategory();
        }

        [Command]
        public void RenameCategory()
        {
            ToolboxModel.RenameCategory();
        }

        public bool RenameCategoryIsEnabled()
        {
            return ToolboxModel.RenameCategoryIsEnabled();
        }

        [Command]
        public void RemoveCategory()
        {
            ToolboxModel.RemoveCategory();
        }

        public bool RemoveCategoryIsEnabled()
        {
            return ToolboxModel.RemoveCategoryIsEnabled();
        }

        /// <summary>
        /// Adds the selected shapes of the document as a new item.
        /// </summary>
        [Command]
        public void AddItem()
        {
            ToolboxModel.AddItem();
        }

        /// <summary>
        /// Renames the selected item.
        /// </summary>
        [Command]
        public void EditItem()
        {
            // The pane's EditItem maps to the model's RenameItem, and its enabled check to
            // RenameItemIsEnabled.
            ToolboxModel.RenameItem();
        }

        public bool EditItemIsEnabled()
        {
            return ToolboxModel.RenameItemIsEnabled();
        }

        [Command]
        public void RemoveItem()
        {
            ToolboxModel.RemoveItem();
        }

        public bool RemoveItemIsEnabled()
        {
            return ToolboxModel.RemoveItemIsEnabled();
        }

        /// <summary>
        /// Reads a category from a file.
        /// </summary>
        [Command]
        public void ImportItem()
        {
            // Despite the command's name, a whole category is imported, not a single item.
            ToolboxModel.ImportCategory();
        }

        /// <summary>
        /// Writes the selected category to a file.
        /// </summary>
        [Command]
        public void ExportItem()
        {
            ToolboxModel.ExportCategory();
        }
    }

    /// <summary>
    /// The captions of the toolbox editor pane, from the "Toolbox" section of the localized strings.
    /// </summary>
    public class ToolboxEditorStrings
    {
        private static string Get(string name, string defaultValue)
        {
            // The section name and the property's own name form the lookup key. The default is
            // used when there is no current service or when the lookup returns null.
            return LocalizationService.Current?.GetString("Toolbox", name, defaultValue) ?? defaultValue;
        }

        /// <summary>
        /// Each caption is looked up again on every read, so a different current service shows on
        /// the next read.
        /// </summary>
        public string ToolboxEditorTitle => Get(nameof(ToolboxEditorTitle), "Edit toolbox");

        public string Done => Get(nameof(Done), "Done");

        public string AddItem => Get(nameof(AddItem), "Add");

        public string EditItem => Get(nameof(EditItem), "Rename");

        public string RemoveItem => Get(nameof(RemoveItem), "Remove");

        public string ImportItem => Get(nameof(ImportItem), "Import");

        public string ExportItem => Get(nameof(ExportItem), "Export");

        public string Reset => Get(nameof(Reset), "Reset");
    }
}
