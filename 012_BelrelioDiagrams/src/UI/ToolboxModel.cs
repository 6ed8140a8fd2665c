/*
 * The view model behind the diagram designer's toolbox. It builds the toolbox set on a background
 * task, loads a user-defined group whose categories are stored as local packages, and tracks the
 * selected group, category and item. Selecting a group picks its first category, and selecting a
 * category runs SetVisibleItemsAsync, which loads an external category on first display before
 * exposing its items through Items. In search mode, Items shows the last search result instead.
 * Commands add, rename, remove, import and export categories and items, building items from the
 * drawing selection or from PNG and SVG files. The user group's category headers are saved under
 * one fixed local file name, and each category's contents under its own Source name.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Threading.Tasks;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// Provides the toolbox data and manage toolbox item selectionservice.
    /// </summary>
    public class ToolboxModel : ChildViewModel<DesignerModel>
    {
        #region Fields

        /// <summary>
        /// Result list of the last PerformSearch; it is null until the first search and becomes
        /// Items only while IsSearchMode is true.
        /// </summary>
        private List<ToolboxItem> searchItems;

        private string searchText;

        private bool isSearchMode;

        private ToolboxGroup currentGroup;

        private ToolboxCategory currentCategory;

        /// <summary>
        /// Backing field for Items; it holds a reference to a category's own item list or to
        /// searchItems, so adding to the current category's Items changes what is displayed.
        /// </summary>
        private IList<ToolboxItem> items;

        private ToolboxItem currentItem;

        private IList<ToolboxGroup> groups;

        private bool isBusy;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="ToolboxModel"/>.
        /// </summary>
        /// <param name="container">The parant container.</param>
        public ToolboxModel(IContainer container, DesignerModel parent) 
            : base(container, parent)
        {
            // Resolved before InitAsync starts, because loading the user group headers and any
            // category package reads through this service.
            this.SerializationService = container.Resolve<SerializationService>();

            // InitAsync is not awaited, so the constructor returns while loading is still under
            // way; IsBusy is already true by then and is cleared when loading finishes.
            this.InitAsync();
        }

        private async void InitAsync()
        {
            // Set before the first await, so IsBusy is true by the time the constructor returns.
            IsBusy = true;

            // Only the set, the user group and the default theme are built on the worker task;
            // everything after the await continues on the calling context.
            await Task.Run(() =>
            {
                // Create the toolboxset
                var services = Container.Resolve<ToolboxService>();

                Set = services.Create(Container);
                // The user group is always created, so comparisons against UserDefinedGroup and
                // header loading work even when it is not shown.
                UserDefinedGroup = new ToolboxGroup("UserDefined", LS.GetString("Toolbox", "UserDefined", "User Defined"));
                // The user group only joins Set.Items, and so Groups, search and SelectGroup, when
                // the parent's "ToolboxCustomization" feature is on.
                if (ParentModel.Features["ToolboxCustomization"])
                {
                    Set.Items.Add(UserDefinedGroup);
                }

                DefaultTheme = services.DefaultTheme;
            });

            // Load the user defined group
            await LoadToolboxCustomGroupHeader(UserDefinedGroup);

            // Groups is assigned after the headers load, so the user group already holds at least
            // one category; LoadToolboxCustomGroupHeader adds one when none was stored. Groups
            // must also be set before DocumentModel below, because the DocumentModel setter calls
            // SelectGroup, which iterates Groups.
            this.Groups = Set.Items;

            if (ParentModel.DocumentModel != null)
            {
                Theme = ParentModel.DocumentModel.Theme;
            }

            // Subscribing here lets later document switches on the parent reach this model through
            // the DocumentModel setter.
            ParentModel.PropertyChanged += ParentModel_PropertyChanged;
            // Assigning a non-null document runs the setter, which hooks its PropertyChanged,
            // copies its theme and selects its default group. A null document leaves the field
            // unchanged and does nothing.
            this.DocumentModel = ParentModel.DocumentModel;

            // With a document, the selection depends on its default group name matching a
            // non-empty group. Without one, the first group is chosen, or nothing is chosen if
            // Groups is empty.
            if (this.DocumentModel != null && CurrentGroup != UserDefinedGroup)
            {
                SelectGroup(this.DocumentModel.DefaultToolboxGroupName);
            }
            else if (this.Groups.Count > 0)
            {
                CurrentGroup = this.Groups[0];
            }

            IsBusy = false;
        }

        /// <summary>
        /// Only "DocumentModel" changes are mirrored; the setter handles detaching from the old
        /// document and attaching to the new one.
        /// </summary>
        private void ParentModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DocumentModel")
            {
                this.DocumentModel = ParentModel.DocumentModel;
            }
        }

        #endregion

        #region Public properties

        public SerializationService SerializationService { get; private set; }

        private DocumentModel documentModel;
        public DocumentModel DocumentModel
        {
            get => documentModel;
            private set
            {
                if (documentModel != value)
                {
                    // Detaching from the old document stops its later theme changes from reaching
                    // this toolbox.
                    if (documentModel != null)
                    {
                        documentModel.PropertyChanged -= documentModel_PropertyChanged;
                    }

                    documentModel = value;
                    if (documentModel != null)
                    {
                        documentModel.PropertyChanged += documentModel_PropertyChanged;

                        Theme = this.DocumentModel.Theme;

                        // Keeps the user group selected across document switches; any other group
                        // is replaced by the new document's default group.
                        if (CurrentGroup != UserDefinedGroup)
                        {
                            SelectGroup(this.DocumentModel.DefaultToolboxGroupName);
                        }
                    }
                    else
                    {
                        // A null Theme makes the current group and visible items fall back to
                        // DefaultTheme.
                        Theme = null;
                    }

                    RaisePropertyChanged("DocumentModel");

                    this.UpdateCommands();
                }
            }
        }

        /// <summary>
        /// Only the document's "Theme" property is mirrored; other changes are ignored.
        /// </summary>
        private void documentModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Theme")
            {
                Theme = this.DocumentModel.Theme;
            }
        }

        /// <summary>
        /// Theme from the ToolboxService, used wherever Theme is null.
        /// </summary>
        public IStyleProvider DefaultTheme { get; private set; }

        private IStyleProvider theme;
        public IStyleProvider Theme
        {
            get => this.theme;
            private set
            {
                if (this.theme != value)
                {
                    this.theme = value;

                    RaisePropertyChanged("Theme");

                    // Only the current group gets the theme here; categories and search items
                    // receive it when SetVisibleItemsAsync next runs.
                    if (CurrentGroup != null)
                    {
                        CurrentGroup.Theme = this.theme ?? DefaultTheme;
                    }

                    UpdateCommands();
                }
            }
        }

        public string SearchText
        {
            get => this.searchText;
            // Changing the text does not search by itself; only the Search command runs
            // PerformSearch. The command refresh matters because SearchIsEnabled depends on this
            // text.
            set
            {
                if (this.searchText != value)
                {
                    this.searchText = value;
                    this.RaisePropertyChanged("SearchText");
                    this.UpdateCommands();
                }
            }
        }

        public bool IsSearchMode
        {
            get => this.isSearchMode;
            // Toggling switches Items between the search result and the current category's items,
            // and changes ShowPlainList.
            set
            {
                if (isSearchMode != value)
                {
                    this.isSearchMode = value;
                    this.RaisePropertyChanged("IsSearchMode");
                    RaisePropertyChanged("ShowPlainList");
                    this.SetVisibleItemsAsync();
                }
            }
        }

        public ToolboxGroup CurrentGroup
        {
            get => currentGroup;
            set
            {
                if (currentGroup != value)
                {
                    currentGroup = value;

                    RaisePropertyChanged("CurrentGroup");
                    // These three computed properties read CurrentGroup, so each is re-announced
                    // whenever the group changes.
                    RaisePropertyChanged("HasMultipleCategories");
                    RaisePropertyChanged("ShowCategoriesSelector");
                    RaisePropertyChanged("ShowPlainList");

                    if (currentGroup != null)
                    {
                        CurrentGroup.Theme = theme ?? DefaultTheme;

                        // The group is given the container before its categories are used below.
                        CurrentGroup.EnsureInit(Container);
                    }

                    // The first category becomes current, and its setter refreshes Items; an empty
                    // or null group leaves no current category.
                    if (currentGroup != null && currentGroup.Items.Count > 0)
                    {
                        CurrentCategory = currentGroup.Items[0];
                    }
                    else
                    {
                        CurrentCategory = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets whether the current toolboxgroup has more 
        /// than one <see cref="ToolboxCategory"/>.
        /// </summary>
        public bool HasMultipleCategories
        {
            get
            {
                if (CurrentGroup == null)
                {
                    return false;
                }

                // The user group counts as having several categories even when it holds only one,
                // so its category tools stay visible.
                return CurrentGroup == UserDefinedGroup || CurrentGroup.Items.Count > 1;
            }
        }

        /// <summary>
        /// Gets whether the categories selector should be displayed.
        /// </summary>
        public bool ShowCategoriesSelector
        {
            get
            {
                if (CurrentGroup == null)
                {
                    return false;
                }

                return CurrentGroup == UserDefinedGroup;
            }
        }

        /// <summary>
        /// Gets whether to show the toolbox items a a plain list and not
        /// in categrory tabs.
        /// </summary>
        public bool ShowPlainList
        {
            get
            {
                // Example: outside search mode, a built-in group with exactly one category shows a
                // plain list, while one with three categories shows tabs.
                return this.IsSearchMode 
                    || CurrentGroup == UserDefinedGroup 
                    || (CurrentGroup != null && CurrentGroup.Items.Count == 1);
            }
        }

        /// <summary>
        /// Gets the user defined group where the user defined categories are contained in.
        /// </summary>
        public ToolboxGroup UserDefinedGroup { get; private set; }

        /// <summary>
        /// Not awaited by its callers; it is re-run on every category or search-mode change, and
        /// the short delay lets the busy indicator appear first.
        /// </summary>
        private async void SetVisibleItemsAsync()
        {
            IsBusy = true;

            // Make sure that the control updates visually.
            await Task.Delay(20);

            // The theme is taken once with its fallback, so all items in this pass get the same
            // value.
            var theme = this.theme ?? DefaultTheme;

            if (IsSearchMode)
            {
                // Before any search, searchItems is null, so Items becomes null in search mode.
                if (searchItems != null)
                {
                    foreach (var item in searchItems)
                    {
                        item.Theme = theme;
                    }
                }

                Items = searchItems;
            }
            else if (CurrentCategory != null)
            {
                if (CurrentCategory.IsExternal)
                {
                    // External categories load their contents from Source on first display only;
                    // categories already loaded or loading are shown as they are.
                    if (CurrentCategory.IsLoaded == false && CurrentCategory.IsLoading == false)
                    {
                        await LoadToolboxCategory(CurrentCategory);
                    }
                }

                CurrentCategory.Theme = theme;
                Items = CurrentCategory.Items;
            }

            IsBusy = false;
        }

        /// <summary>
        /// Appends the package category's items into the existing category object, so the instance
        /// already in the group keeps its own Name, Caption and Source.
        /// </summary>
        private void LoadToolboxCategory(ToolboxCategory category, Stream stream)
        {
            var mainCategory = this.SerializationService.ReadFromPackage(stream) as ToolboxCategory;
            foreach (var item in mainCategory.Items)
            {
                category.Items.Add(item);
            }
        }

        /// <summary>
        /// Any failure is reported, and IsLoaded stays false, so a later display tries again.
        /// IsLoaded is set only after the package was read, or when no package is stored.
        /// IsLoading is always reset in finally.
        /// </summary>
        private async Task LoadToolboxCategory(ToolboxCategory category)
        {
            try
            {
                if (category.IsLoaded == false && category.IsLoading == false)
                {
                    category.IsLoading = true;
                    // Source is used as the local file name. A null file means nothing is stored
                    // yet, as for a category created by AddCategory and never saved; it then
                    // counts as loaded and empty.
                    var file = await Container.Resolve<IFileSystemProvider>().GetLocalFile(category.Source, null);
                    if (file != null)
                    {
                        using (var stream = await file.OpenStreamForReadAsync())
                        {
                            this.LoadToolboxCategory(category, stream);

                            category.IsLoaded = true;
                        }
                    }
                    else
                    {
                        category.IsLoaded = true;
                    }
                }
            }
            catch (Exception ex)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
            }
            finally
            {
                category.IsLoading = false;
            }
        }

        public ToolboxCategory CurrentCategory
        {
            get => currentCategory;
            set
            {
                if (currentCategory != value)
                {
                    currentCategory = value;
                    RaisePropertyChanged("CurrentCategory");
                    // Items is announced at once, although the list itself is replaced later, when
                    // SetVisibleItemsAsync completes.
                    RaisePropertyChanged("Items");
                    UpdateCommands();
                    SetVisibleItemsAsync();
                }
            }
        }

        public IList<ToolboxItem> Items
        {
            get => items;
            private set
            {
                if (items != value)
                {
                    items = value;
                    RaisePropertyChanged("Items");
                }
            }
        }

        public ToolboxItem CurrentItem
        {
            get => currentItem;
            set
            {
                if (currentItem != value)
                {
                    currentItem = value;
                    RaisePropertyChanged("CurrentItem");
                    this.UpdateCommands();
                }
            }
        }

        public ToolboxSet Set { get; private set; }

        /// <summary>
        /// Holds the same list as Set.Items, not a copy.
        /// </summary>
        public IList<ToolboxGroup> Groups
        {
            get => groups;
            set
            {
                if (groups != value)
                {
                    groups = value;
                    RaisePropertyChanged("Groups");
                }
            }
        }

        /// <summary>
        /// One shared flag: each long operation sets it at the start and clears it at the end, with
        /// no count of overlapping operations.
        /// </summary>
        public bool IsBusy
        {
            get => this.isBusy;
            set
            {
                if (this.isBusy != value)
                {
                    this.isBusy = value;
                    RaisePropertyChanged("IsBusy");
                }
            }
        }

        #endregion

        #region Search handling

        [Command]
        public void Search()
        {
            // The same text rule as SearchIsEnabled is checked again, so invoking the command with
            // too short a text does nothing.
            if (CanSearch())
            {
                PerformSearch();
            }
        }

        public bool SearchIsEnabled()
        {
            return CanSearch();
        }

        private bool CanSearch()
        {
            // More than two characters must remain after trimming. For example, " ab " is rejected
            // and " abc " is accepted.
            return string.IsNullOrWhiteSpace(searchText) == false && searchText.Trim().Length > 2;
        }

        /// <summary>
        /// Builds a new searchItems list by case-insensitive substring match on captions across
        /// every category of every group in Groups. The trailing SetVisibleItemsAsync call only
        /// changes Items while IsSearchMode is true.
        /// </summary>
        private void PerformSearch()
        {
            searchItems = new List<ToolboxItem>();
            var text = searchText.Trim().ToLower();

            // Store the hashes of the protoypes.
            var hashes = new HashSet<int>();

            // Do the search on each item in every category.
            foreach (var group in this.Groups)
            {
                foreach (var category in group.Items)
                {
                    foreach (var item in category.Items)
                    {
                        // Both sides are lower-cased, so "Rect" matches the caption "Rectangle".
                        if (item.Caption.ToLower().Contains(text))
                        {
                            // Prototype items that share a prototype hash appear once; the first
                            // match in group and category order is kept. Other item kinds are
                            // never deduplicated.
                            if (item is PrototypeToolboxItem)
                            {
                                // Check if the element is already added to the search list. 
                                var hash = (item as PrototypeToolboxItem).GetPrototypeHash(Container);
                                if (hashes.Contains(hash))
                                {
                                    continue;
                                }

                                hashes.Add(hash);
                            }

                            searchItems.Add(item);
                        }
                    }
                }
            }

            // Refresh the search display
            SetVisibleItemsAsync();
        }

        /// <summary>
        /// Empty groups are skipped even when the name matches; with no match, CurrentGroup stays
        /// as it was.
        /// </summary>
        private void SelectGroup(string groupName)
        {
            foreach (var group in this.Groups)
            {
                if (group.Items.Count > 0 && group.Name == groupName)
                {
                    this.CurrentGroup = group;
                    return;
                }
            }
        }

        #endregion

        #region Category and item editing and adding

        [Command]
        public void AddCategory()
        {
            if (CurrentGroup != null)
            {
                // IsLoaded is true, so SetVisibleItemsAsync will not read from Source. The new
                // GUID string names the file that SaveCustomCategory writes. The header file is
                // not updated here; SaveCustomHeaders does that.
                var c = new ToolboxCategory("newCategory", LS.GetString("Toolbox", "UserElements", "User Elements"))
                {
                    IsExternal = true,
                    IsLoaded = true,
                    Source = Guid.NewGuid().ToString()
                };

                // Adds to whichever group is current, not necessarily the user group.
                CurrentGroup.Items.Add(c);

                CurrentCategory = c;
            }
        }

        [Command]
        public void RemoveCategory()
        {
            if (CurrentCategory != null)
            {
                // Not awaited, so the command returns before the confirmation dialog is answered.
                RemoveCategoryCore();
            }
        }

        private async Task RemoveCategoryCore()
        {
            var d = Container.Resolve<IMessageDialog>();

            // Confirmation is only asked for when the category still has items.
            if (CurrentCategory.Items.Count > 0)
            {
                // Ask for confirmation when the category is not empty.
                if (await d.ConfirmAsync(LS.GetString("Toolbox", "CategoryNotEmpty", "Category is not empty. Delete anyway?")) == false)
                {
                    return;
                }
            }

            // Whatever RemoveAndSelect returns becomes the current category. Only the in-memory
            // category is removed here; nothing stored under its Source is touched.
            CurrentCategory = this.currentGroup.Items.RemoveAndSelect(CurrentCategory);

            // Ensure that the current group always has a category.
            if (CurrentGroup.Items.Count == 0)
            {
                this.AddCategory();
            }
        }

        public bool RemoveCategoryIsEnabled()
        {
            return CurrentCategory != null;
        }

        [Command]
        public void RenameCategory()
        {
            RenameCategoryCore();
        }

        private async Task RenameCategoryCore()
        {
            if (CurrentCategory != null)
            {
                var caption = await Container.Resolve<IMessageDialog>().PromtAsync("Name", "Name", CurrentCategory.Caption);

                // A null result from the prompt leaves the caption unchanged.
                if (caption != null)
                {
                    CurrentCategory.Caption = caption;
                }
            }
        }

        public bool RenameCategoryIsEnabled()
        {
            return CurrentCategory != null;
        }

        [Command]
        public void RenameItem()
        {
            RenameItemCore();
        }

        private async Task RenameItemCore()
        {
            if (CurrentItem != null)
            {
                var caption = await Container.Resolve<IMessageDialog>().PromtAsync("Name", "Name", CurrentItem.Caption);

                // A null result from the prompt leaves the caption unchanged.
                if (caption != null)
                {
                    CurrentItem.Caption = caption;
                }
            }
        }

        public bool RenameItemIsEnabled()
        {
            return CurrentItem != null;
        }

        [Command]
        public void AddItem()
        {
            AddItemCore();
        }

        private async Task AddItemCore()
        {
            // Requires a non-empty selection that is assignable to IDrawingElement; otherwise a
            // message is shown instead.
            if (DocumentModel.SelectionService.IsEmpty == false &&
                DocumentModel.SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                IDrawingElement clone = null;

                // Clone the selection.
                if (DocumentModel.SelectionService.Selection.Count == 1)
                {
                    var selected = DocumentModel.SelectionService.PrimarySelection as IDrawingElement;
                    // A single selected element is cloned directly; several are cloned one by one
                    // into a new empty group, which becomes the prototype.
                    clone = SerializationService.CreateClone<IDrawingElement>(selected);
                }
                else
                {
                    // Create a group 
                    var group = DocumentModel.CreateEmptyGroup();
                    foreach (IDrawingElement selected in DocumentModel.SelectionService.Selection)
                    {
                        group.Elements.Add(SerializationService.CreateClone<IDrawingElement>(selected));
                    }

                    clone = group;
                }

                // The transformer works on the clone, so the move below leaves the diagram's own
                // elements in place.
                var transformer = Container.Resolve<ITransformer>(clone);

                // Move the element to (0, 0)
                var bounds = transformer.GetLogicalBounds();
                var boundingBox = bounds.GetBoundingBox();
                // Shifts the clone so its bounding box starts at the origin. For example, a
                // top-left at (120, 40) is moved by (-120, -40).
                transformer.Move(-boundingBox.TopLeft);

                // The preview is rendered from the live selection, not from the moved clone, so
                // the move does not affect it.
                var imageBytes = await CreatePreviewImage(48, 32);

                // Name and caption both come from the clone's INamed name.
                var newShape = new CustomToolboxItem
                {
                    Name = (clone as INamed).Name,
                    Caption = (clone as INamed).Name,
                    Prototype = clone,
                    Preview = imageBytes
                };

                // The item is added only in memory; it persists once SaveCustomCategory writes the
                // category.
                this.CurrentCategory.Items.Add(newShape);

                CurrentItem = newShape;

                clone = null;
            }
            else
            {
                // The message dialog is not awaited.
                Container.Resolve<IMessageDialog>().ShowMessageAsync(LS.GetString("Toolbox", "SelectShapes", "Please select shapes to add on toolbox"));
            }
        }

        /// <summary>
        /// Renders the selected elements into a PNG of the given size. The union of their visual
        /// bounds, inflated by 10, is fitted by the smaller axis scale. Example: bounds of 200 by
        /// 100 at 48 by 32 give min(0.24, 0.32) = 0.24.
        /// </summary>
        private async Task<byte[]> CreatePreviewImage(int imageWidth, int imageHeight)
        {
            byte[] bytes;

            var selectionService = DocumentModel.SelectionService;
            var viewModel = DocumentModel.ViewModel;
            IEnumerable<Rectangle2D> rects = from e in selectionService.Selection.OfType<IDrawingElement>()
                                             select DiagramProjector.Instance.GetVisualBounds(e, viewModel.DrawingView.HitTestContext);

            var total = Rectangle2D.UnionAll(rects);
            var bounds = total.Inflate(10);

            double scale = Math.Min(imageWidth / bounds.Size.X, imageHeight / bounds.Size.Y);

            using (var stream = new MemoryStream())
            {
                await Container.Resolve<IImageRenderer>().RenderImage(context =>
                {
                    // The scale is pushed first and the translation by the bounds' location
                    // second; the two EndTransform calls below pop both.
                    context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(scale, scale)));
                    context.StartTransform(AffineTransform.CreateTranslateTransform(-bounds.Location));

                    // Use the same paint logic as the diagramview.
                    DiagramProjector.Instance.Draw(viewModel.GetRootElement(),
                                    context, e => selectionService.Selection.Contains(e), false);

                    context.EndTransform();
                    context.EndTransform();
                },
                stream, BitmapFormat.Png, 96, imageWidth, imageHeight, true);

                // The finished image bytes are copied out before the memory stream is disposed.
                bytes = stream.ToArray();
            }

            return bytes;
        }

        [Command]
        public void RemoveItem()
        {
            if (CurrentItem != null)
            {
                // The item returned by RemoveAndSelect becomes the current item.
                CurrentItem = CurrentCategory.Items.RemoveAndSelect(CurrentItem);
            }
        }

        public bool RemoveItemIsEnabled()
        {
            return CurrentItem != null;
        }

        [Command]
        public void ImportCategory()
        {
            ImportCategoryCore();
        }

        [Command]
        public void ExportCategory()
        {
            ExportCategoryCore();
        }

        [Command]
        public void ImportImages()
        {
            ImportImagesCore();
        }

        [Command]
        public void EnableSearchMode()
        {
            this.IsSearchMode = true;
        }

        [Command]
        public void DisableSearchMode()
        {
            this.IsSearchMode = false;
        }

        /// <summary>
        /// The toolbox pane's switch between the groups and the search box.
        /// </summary>
        public void SwitchView()
        {
            // Flipping IsSearchMode runs its setter, which refreshes Items and ShowPlainList.
            this.IsSearchMode = !this.IsSearchMode;
        }

        #endregion

        #region Serialization

        private void WriteCategory(ToolboxCategory category, Stream stream)
        {
            this.SerializationService.WriteToPackage(category, stream);
        }

        /// <summary>
        /// Saves the current category and keeps IsBusy set while it writes.
        /// </summary>
        public async Task SaveCustomCategory()
        {
            IsBusy = true;

            await SaveCustomCategory(this.CurrentCategory);

            IsBusy = false;
        }

        private async Task SaveCustomCategory(ToolboxCategory category)
        {
            // An unloaded category is loaded first, so saving does not overwrite its stored
            // contents with an empty list. If loading fails, it stays unloaded and nothing is
            // written.
            if (category.IsLoaded == false)
            {
                await LoadToolboxCategory(category);
                if (category.IsLoaded == false)
                {
                    return;
                }
            }

            // Writes to the same Source name that LoadToolboxCategory reads from.
            var file = await Container.Resolve<IFileSystemProvider>().CreateLocalFile(category.Source);
            using (var fs = await file.OpenStreamForWriteAsync())
            {
                this.SerializationService.WriteToPackage(category, fs);
            }
        }

        /// <summary>
        /// Saves the user defined group.
        /// </summary>
        public async Task SaveCustomHeaders()
        {
            IsBusy = true;

            await this.SaveToolboxCustomGroupHeader(UserDefinedGroup);

            IsBusy = false;
        }

        private async Task ImportCategoryCore()
        {
            IsBusy = true;

            try
            {
                var file = await Container.Resolve<IFileSystemProvider>().ShowOpenDialog("grltoolbox");
                if (file != null)
                {
                    using (var stream = await file.OpenStreamForReadAsync())
                    {
                        // A package that is not a category fails this cast, and the catch below
                        // shows the error.
                        ToolboxCategory category = (ToolboxCategory)this.SerializationService.ReadFromPackage(stream);
                        category.IsLoaded = true;
                        category.IsExternal = true;
                        // The import gets a new GUID Source, so its stored contents never share a
                        // file with another category. It is marked loaded because its items are
                        // already in memory.
                        category.Source = Guid.NewGuid().ToString();
                        // Imports always go to the user group, which then becomes current with the
                        // imported category selected. Its contents are saved, but the header file
                        // is not.
                        this.UserDefinedGroup.Items.Add(category);

                        this.CurrentGroup = UserDefinedGroup;
                        this.CurrentCategory = category;

                        await SaveCustomCategory(category);
                    }
                }
            }
            catch (Exception ex)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ExportCategoryCore()
        {
            IsBusy = true;

            try
            {
                // Show the save dialog.
                var file = await Container.Resolve<IFileSystemProvider>().ShowSaveDialog("grltoolbox", "Toolbox category", "grltoolbox");
                if (file != null)
                {
                    using (var stream = await file.OpenStreamForWriteAsync())
                    {
                        // Writes the category's in-memory items to the chosen file.
                        this.SerializationService.WriteToPackage(currentCategory, stream);
                    }
                }
            }
            catch (Exception ex)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Wraps PNG bytes in a 32 by 32 picture block with standard ports and the "Normal" style.
        /// </summary>
        private Belrelio.Drawing.IDrawingElement CreatePicture(byte[] image)
        {
            var element = CustomPictureBlock.CreateWithStandardPorts();
            element.ImageStream = image;
            element.Size = new Vector2D(32, 32);
            element.StyleName = "Normal";
            return element;
        }



        /// <summary>
        /// Converts the SVG into path shapes and fits the block into 200 by 200, keeping the aspect
        /// ratio. For example, a 400 by 100 view gives min(0.5, 2) = 0.5 and a 200 by 50 block.
        /// ContentSize keeps the unscaled view size.
        /// </summary>
        private async Task<CustomToolboxItem> CreateToolboxItemFromSvg(Stream stream, string name)
        {
            var container = Container.Resolve<Drawing.IDrawingProcessor>();
            var context = new PathShapeDrawingContext(container);
            var viewSize = Drawing.Svg.SVGConverter.Convert(stream, context, container);

            var scale = Math.Min(200 / viewSize.X, 200 / viewSize.Y);

            var size = viewSize * scale;

            // An SVG that yields no shapes throws; ImportImagesCore then reports it as an unknown
            // file format.
            if (context.Result.Count == 0)
            {
                throw new Exception();
            }

            var block = new ComplexBlock();
            block.ContentSize = viewSize;
            block.Location = Vector2D.Empty;
            block.Size = size;
            block.StyleName = "Normal";
            block.Name = name;

            // The block returned by CreateStandardPorts is the one that receives the shapes and
            // becomes the prototype.
            ComplexBlock element = CustomConnectionPoint.CreateStandardPorts<ComplexBlock>(block);

            foreach (var item in context.Result)
            {
                element.Elements.Add(item);
            }

            var res = new CustomToolboxItem
            {
                Name = name,
                Caption = name,
                Prototype = element
            };

            res.Preview = await CreateSvgPreview(element, 48, 32);

            return res;
        }

        /// <summary>
        /// Scales the block to fit the preview by the smaller axis ratio. For example, a 200 by 50
        /// block at 48 by 32 gives min(0.24, 0.64) = 0.24. The block sits at the origin, so no
        /// translation is needed.
        /// </summary>
        private async Task<byte[]> CreateSvgPreview(ComplexBlock element, int imageWidth, int imageHeight)
        {
            var scale = Math.Min(imageWidth / element.Size.X, imageHeight / element.Size.Y);

            byte[] bytes;

            using (var stream = new MemoryStream())
            {
                await Container.Resolve<IImageRenderer>().RenderImage(context =>
                {
                    context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(scale, scale)));

                    // Use the same paint logic as the diagramview.
                    element.Draw(context);

                    context.EndTransform();
                },
                stream, BitmapFormat.Png, 96, imageWidth, imageHeight, true);

                bytes = stream.ToArray();
            }

            return bytes;
        }

        private async Task ImportImagesCore()
        {
            // The file picker is filtered to png and svg; the chosen files are then sorted by
            // their extension below.
            var files = await Container.Resolve<IFileSystemProvider>().ShowOpenMultipleDialog("png,svg");
            var progress = Container.Resolve<IProgressDialog>();
            try
            {
                // The progress dialog is shown even when no file is chosen, and the finally block
                // always hides it.
                progress.Show("");
                if (files != null && files.Count > 0)
                {
                    foreach (var file in files)
                    {
                        try
                        {
                            using (var stream = await file.OpenStreamForReadAsync())
                            {
                                var buffer = new MemoryStream();
                                // Copies the file into memory and rewinds it, so the PNG path can
                                // take its bytes and the SVG converter can read from the start.
                                stream.CopyTo(buffer);
                                buffer.Position = 0;
                                // Then check the extensions of the file, because the file could 
                                // be PNG or SVG.
                                if (file.Extension == ".png")
                                {
                                    var bytes = buffer.ToArray();
                                    var element = CreatePicture(bytes);
                                    var item = new PrototypeToolboxItem
                                    {
                                        Name = System.IO.Path.GetFileNameWithoutExtension(file.DisplayName),
                                        Prototype = element,
                                        Caption = System.IO.Path.GetFileNameWithoutExtension(file.DisplayName)
                                    };
                                    // PNG files become prototype items, while SVG files below
                                    // become custom items with their own preview. Both are named
                                    // after the file name without its extension.
                                    CurrentCategory.Items.Add(item);
                                }
                                if (file.Extension == ".svg")
                                {
                                    var svg = await CreateToolboxItemFromSvg(buffer, System.IO.Path.GetFileNameWithoutExtension(file.DisplayName));
                                    CurrentCategory.Items.Add(svg);
                                }
                            }
                        }
                        catch
                        {
                            // Any failure on one file is replaced by the generic format message.
                            // It leaves the loop, so later files are not processed, while items
                            // already added stay.
                            throw new Exception(LocalizationService.Current.GetString("File", "UnknownFormat", "Unknown file format"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
            }
            finally
            {
                progress.Hide();
            }
        }



        /// <summary>
        /// Saves the user defined group header.
        /// </summary>
        public async Task SaveToolboxCustomGroupHeader(ToolboxGroup userDefinedGroup)
        {
            try
            {
                // Create a copy of the given group.
                ToolboxGroup copy = new ToolboxGroup();
                foreach (var category in userDefinedGroup.Items)
                {
                    copy.Items.Add(new ToolboxCategory
                    {
                        Name = category.Name,
                        Caption = category.Caption,
                        Source = category.Source
                    });
                }

                var file = await Container.Resolve<IFileSystemProvider>().CreateLocalFile("custom_toolbox");
                using (var stream = await file.OpenStreamForWriteAsync())
                {
                    SerializationService.WriteToPackage(copy, stream);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the headers for the toolbox custom categories.
        /// </summary>
        public async Task LoadToolboxCustomGroupHeader(ToolboxGroup userDefinedGroup)
        {
            try
            {
                var file = await Container.Resolve<IFileSystemProvider>().GetLocalFile("custom_toolbox");
                if (file != null)
                {
                    using (var stream = await file.OpenStreamForReadAsync())
                    {
                        var deserialized = SerializationService.ReadFromPackage(stream) as ToolboxGroup;

                        foreach (var category in deserialized.Items)
                        {
                            userDefinedGroup.Items.Add(new ToolboxCategory
                            {
                                Name = category.Name,
                                Caption = category.Caption,
                                Source = category.Source,
                                IsExternal = true,
                                IsLoaded = false
                            });
                        }
                    }
                }
            }
            catch
            {
            }

            // A group left without categories gets one empty category with a new GUID Source. The
            // headers are then saved, so that category is recorded for the next start.
            if (userDefinedGroup.Items.Count == 0)
            {
                // Create a new category 
                var category = new ToolboxCategory("newCategory", "User Elements")
                {
                    IsExternal = true,
                    IsLoaded = true,
                    Source =Guid.NewGuid().ToString()
                };
                userDefinedGroup.Items.Add(category);
                try
                {
                    await SaveToolboxCustomGroupHeader(userDefinedGroup);
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
