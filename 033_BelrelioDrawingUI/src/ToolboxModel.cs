/*
 * View model that loads toolbox groups from a ToolboxService, tracks the selected group, category
 * and item, and offers a caption search across all items. It follows the UI's current model: when
 * that is a DocumentModelBase, it listens for the document's Theme and selection changes, pushes
 * the document's theme into the toolbox set and jumps to the document's default group. Selection
 * cascades, because setting CurrentGroup picks that group's first category, which changes Items,
 * while search mode overrides Items with the search results. The insert and replace commands act
 * on the current document with CurrentItem, and most state changes call UpdateCommands so that
 * command availability is refreshed.
 */
namespace Belrelio.Drawing.UI
{
    #region Usings

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Data;

    #endregion

    #region Class: ToolboxModel

    /// <summary>
    ///   View model for toolbox.
    /// </summary>
    public class ToolboxModel : NavigationModel
    {
        #region fields

        /// <summary>
        /// Null whenever the UI's current model is not a DocumentModelBase; the insert and replace
        /// commands are then disabled.
        /// </summary>
        private DocumentModelBase documentModel;

        /// <summary>
        /// Copied from the document. When it is null, Set receives DefaultTheme instead.
        /// </summary>
        private IStyleProvider theme;

        /// <summary>
        /// Cleared and refilled in place, never replaced, so SearchCompleteList always exposes this
        /// same instance.
        /// </summary>
        private readonly ObservableCollection<ToolboxItem> searchCompleteList = new ObservableCollection<ToolboxItem>();

        /// <summary>
        /// Rebuilt by each PerformSearch. It is null until the first search, and Items returns it
        /// only while IsSearchMode is true.
        /// </summary>
        private List<ToolboxItem> searchItems;

        private string searchText;

        private bool isSearchMode;

        private ToolboxGroup currentGroup;

        private ToolboxCategory currentCategory;

        private ToolboxItem currentItem;

        #endregion

        #region constructors

        /// <summary>
        /// Order matters here: Set and Groups must exist before the theme, the view, the
        /// autocomplete list and the first group are set up, and the document is attached last.
        /// </summary>
        public ToolboxModel(IContainer container)
            : base(container)
        {
            this.Title = LocalizationManager.GetString("Models", "Toolbox", "Toolbox");
            var service = this.Container.Resolve<ToolboxService>();
            this.Set = service.Create(container);
            this.Groups = this.Set.Items;
            this.DefaultTheme = service.DefaultTheme;
            // The theme field is still null at this point, so Set starts with DefaultTheme; a
            // document's theme is applied later through DocumentModel.
            this.Set.Theme = this.theme ?? this.DefaultTheme;
            this.VisibleGroups = new PagedCollectionView(this.Groups);
            this.UpdateSearchAutocompleteList();
            // With no groups, CurrentGroup stays null, which also leaves CurrentCategory and Items
            // null.
            if (this.Groups.Count > 0)
            {
                this.CurrentGroup = this.Groups[0];
            }

            // Picks up a document that is already current, because the subscription below only
            // covers later changes. If a document is found, its default group replaces the
            // first-group selection when a matching group exists.
            this.DocumentModel = this.UI.CurrentModel as DocumentModelBase;
            (this.UI as System.ComponentModel.INotifyPropertyChanged).PropertyChanged += this.UI_PropertyChanged;
        }

        #endregion

        #region properties

        /// <summary>
        ///   Gets the document model associated with designer.
        /// </summary>
        /// <value> The diagram model. </value>
        public DocumentModelBase DocumentModel
        {
            get
            {
                return this.documentModel;
            }

            private set
            {
                if (this.documentModel != value)
                {
                    // The old document is unhooked first, so a replaced document no longer drives
                    // theme or command updates here.
                    if (this.documentModel != null)
                    {
                        this.documentModel.PropertyChanged -= this.documentModel_PropertyChanged;
                        this.documentModel.SelectionService.SelectionChanged -= this.SelectionService_SelectionChanged;
                    }

                    this.documentModel = value;
                    if (this.documentModel != null)
                    {
                        this.documentModel.PropertyChanged += this.documentModel_PropertyChanged;
                        this.documentModel.SelectionService.SelectionChanged += this.SelectionService_SelectionChanged;
                        // The Theme setter also pushes the theme into Set and refreshes the
                        // commands.
                        this.Theme = this.DocumentModel.Theme;
                        // If no non-empty group carries that name, CurrentGroup keeps its previous
                        // value.
                        this.SelectGroup(this.DocumentModel.DefaultToolboxGroupName);
                    }
                    else
                    {
                        // Clearing Theme makes Set fall back to DefaultTheme.
                        this.Theme = null;
                    }

                    this.RaisePropertyChanged("DocumentModel");
                    this.UpdateCommands();
                }
            }
        }

        /// <summary>
        ///   Gets or sets the default theme.
        /// </summary>
        /// <value> The default theme. </value>
        public IStyleProvider DefaultTheme { get; private set; }

        /// <summary>
        ///   Gets the theme from documentModel.
        /// </summary>
        /// <value> The theme from documentModel. </value>
        public IStyleProvider Theme
        {
            get
            {
                return this.theme;
            }

            private set
            {
                if (this.theme != value)
                {
                    this.theme = value;
                    this.RaisePropertyChanged("Theme");
                    // A null theme falls back to DefaultTheme, so Set never receives null from
                    // this setter unless DefaultTheme is itself null.
                    this.Set.Theme = this.theme ?? this.DefaultTheme;
                    this.UpdateCommands();
                }
            }
        }

        /// <summary>
        ///   Gets or sets the search text.
        /// </summary>
        /// <value> The search text. </value>
        public string SearchText
        {
            get
            {
                return this.searchText;
            }

            set
            {
                if (this.searchText != value)
                {
                    this.searchText = value;
                    this.RaisePropertyChanged("SearchText");
                    // Every change re-evaluates the search. For example, "rect" (four characters
                    // after trimming) runs a search, while "rec" turns search mode off.
                    this.UpdateSearch();
                }
            }
        }

        /// <summary>
        ///   Gets a value indicating whether search mode navigation enabled.
        /// </summary>
        /// <value> <c>true</c> if is search mode; otherwise, <c>false</c> . </value>
        public bool IsSearchMode
        {
            get
            {
                return this.isSearchMode;
            }

            protected set
            {
                if (this.isSearchMode != value)
                {
                    this.isSearchMode = value;
                    this.RaisePropertyChanged("IsSearchMode");
                    // Items and HasMultipleCategories both read IsSearchMode, so their bindings
                    // are notified as well.
                    this.RaisePropertyChanged("Items");
                    this.RaisePropertyChanged("HasMultipleCategories");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the current toolbox group.
        /// </summary>
        /// <value> The current group. </value>
        public ToolboxGroup CurrentGroup
        {
            get
            {
                return this.currentGroup;
            }

            set
            {
                if (this.currentGroup != value)
                {
                    this.currentGroup = value;
                    this.RaisePropertyChanged("CurrentGroup");
                    this.RaisePropertyChanged("HasMultipleCategories");
                    // Choosing a group always selects its first category; for example, a group
                    // with categories Basic and Flow selects Basic. A null or empty group clears
                    // the category, so Items becomes null outside search mode.
                    if (this.currentGroup != null && this.currentGroup.Items.Count > 0)
                    {
                        this.CurrentCategory = this.currentGroup.Items[0];
                    }
                    else
                    {
                        this.CurrentCategory = null;
                    }
                }
            }
        }

        /// <summary>
        ///   Gets or sets the current catalog.
        /// </summary>
        /// <value> The current catalog. </value>
        public ToolboxCategory CurrentCategory
        {
            get
            {
                return this.currentCategory;
            }

            set
            {
                if (this.currentCategory != value)
                {
                    this.currentCategory = value;
                    this.RaisePropertyChanged("CurrentCategory");
                    this.RaisePropertyChanged("Items");
                }
            }
        }

        /// <summary>
        ///   Gets currently visible toolbox items.
        /// </summary>
        /// <value> The items of the catalog that are currently visible. </value>
        public IList<ToolboxItem> Items
        {
            get
            {
                // Priority order: search results first, then the current category's items,
                // otherwise null.
                if (this.IsSearchMode)
                {
                    return this.searchItems;
                }

                if (this.CurrentCategory != null)
                {
                    return this.CurrentCategory.Items;
                }

                return null;
            }
        }

        /// <summary>
        ///   Gets or sets the current item.
        /// </summary>
        /// <value> The current item. </value>
        public ToolboxItem CurrentItem
        {
            get
            {
                return this.currentItem;
            }

            set
            {
                if (this.currentItem != value)
                {
                    this.currentItem = value;
                    this.RaisePropertyChanged("CurrentItem");
                    this.UpdateCommands();
                }
            }
        }

        /// <summary>
        ///   Gets a value indicating whether represents current category has multiple sub-catalogs.
        /// </summary>
        /// <value>
        ///   If <c>true</c> the current catalog has multiple sub-catalogs; otherwise, <c>false</c> .
        /// </value>
        public bool HasMultipleCategories
        {
            get
            {
                // False during a search, so category navigation is hidden while Items shows
                // results from all groups.
                return !this.IsSearchMode && this.CurrentGroup != null && this.CurrentGroup.Items.Count > 1;
            }
        }

        /// <summary>
        ///   Gets the toolbox set.
        /// </summary>
        /// <value> The set. </value>
        public ToolboxSet Set { get; private set; }

        /// <summary>
        ///   Gets all toolbox groups.
        /// </summary>
        /// <value> The groups. </value>
        public IList<ToolboxGroup> Groups { get; private set; }

        /// <summary>
        ///   Gets collection of visible groups.
        /// </summary>
        /// <value> The visible groups. </value>
        public PagedCollectionView VisibleGroups { get; private set; }

        /// <summary>
        ///   Gets collection of all shapes for autocompetion.
        /// </summary>
        /// <value> The search complete list of ungrouped items with unique caption. </value>
        public ObservableCollection<ToolboxItem> SearchCompleteList
        {
            get
            {
                return this.searchCompleteList;
            }
        }

        #endregion

        #region methods

        #region type: Link

        public class Link : ModelLink<ToolboxModel>
        {
            #region constructors

            public Link()
            {
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Accepts only links of this model's Link type (or a type derived from it).
        /// </summary>
        public override bool Match(ModelLink link)
        {
            return link is Link;
        }

        private void UI_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentModel")
            {
                // Any other model, including null, is stored as a null DocumentModel, which
                // detaches the previous document.
                this.DocumentModel = this.UI.CurrentModel as DocumentModelBase;
            }
        }

        /// <summary>
        /// Refreshes command state on each selection change in the current document, since
        /// ReplaceIsEnabled consults the document through CanReplace.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
        {
            this.UpdateCommands();
        }

        private void documentModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Theme")
            {
                // Reads the theme through DocumentModel, not sender; the previous document is
                // unhooked before a new one is stored, so the two match.
                this.Theme = this.DocumentModel.Theme;
            }
        }

        /// <summary>
        /// Updates the search.
        /// </summary>
        private void UpdateSearch()
        {
            // IsNullOrWhiteSpace guards the Trim call against null. The trimmed text needs more
            // than three characters, so "  abc " stays out of search mode.
            if (!string.IsNullOrWhiteSpace(this.searchText) && this.searchText.Trim().Length > 3)
            {
                // The results are built before IsSearchMode turns true, so Items never returns an
                // unbuilt list while in search mode.
                this.PerformSearch();
                this.IsSearchMode = true;
            }
            else
            {
                this.IsSearchMode = false;
            }
        }

        /// <summary>
        /// Performs the search.
        /// </summary>
        private void PerformSearch()
        {
             // Matching is a case-insensitive substring test, with both the search text and each
             // caption lowered.
             var loweredSearchText = this.searchText.Trim().ToLower();
            this.searchItems = new List<ToolboxItem>();
            // Prototype items with equal hashes count as duplicates, and only the first one met in
            // group, category and item order is kept. For example, the same prototype listed in
            // two categories appears once. Items that are not prototypes are never deduplicated.
            var prototypeHashs = new HashSet<int>();
            foreach (var group in this.Groups)
            {
                foreach (var category in group.Items)
                {
                    foreach (var item in category.Items)
                    {
                        if (item.Caption.ToLower().Contains(loweredSearchText))
                        {
                            if (item is PrototypeToolboxItem)
                            {                           
                                var hash = (item as PrototypeToolboxItem).GetPrototypeHash(this.Container);
                                if (prototypeHashs.Contains(hash))
                                {
                                    continue;
                                }

                                prototypeHashs.Add(hash);
                            }

                            this.searchItems.Add(item);
                        }
                    }
                }
            }

            // This notification is needed when search mode is already on, because the IsSearchMode
            // setter then raises nothing.
            this.RaisePropertyChanged("Items");
        }

        /// <summary>
        /// Keeps the first item for each exact, case-sensitive caption, walking groups, categories
        /// and items in order. It reads Groups at call time, so calling it again rebuilds the list
        /// from the current contents.
        /// </summary>
        public void UpdateSearchAutocompleteList()
        {
            this.searchCompleteList.Clear();
            var captions = new HashSet<string>();
            foreach (var group in this.Groups)
            {
                foreach (var category in group.Items)
                {
                    foreach (var item in category.Items)
                    {
                        if (!captions.Contains(item.Caption))
                        {
                            this.searchCompleteList.Add(item);
                            captions.Add(item.Caption);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first non-empty group whose Name equals groupName wins. A null or unmatched name
        /// leaves CurrentGroup unchanged.
        /// </summary>
        private void SelectGroup(string groupName)
        {
            foreach (var @group in this.Groups)
            {
                if ((@group.Items.Count > 0) && (@group.Name == groupName))
                {
                    this.CurrentGroup = @group;
                    break;
                }
            }
        }

        [Command]
        public void ResetSearch()
        {
            // Going through the SearchText setter turns search mode off, so Items shows the
            // current category again.
            this.SearchText = string.Empty;
        }

        #region Insert

        [Command]
        public void InsertOrReplace()
        {
            // Replace takes precedence: when the document accepts a replacement with the current
            // item, that happens; otherwise the item is inserted. With no document or no item,
            // nothing happens.
            if (this.ReplaceIsEnabled())
            {
                this.Replace();
                return;
            }

            if (this.InsertIsEnabled())
            {
                this.Insert();
            }
        }

        [Command]
        public void Insert()
        {
            // Requires a current document. InsertIsEnabled reports when one is present together
            // with a selected item.
            this.DocumentModel.Insert(this.CurrentItem);
        }

        /// <summary>
        /// Determines whether this instance [can Insert].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can Insert]; otherwise, <c>false</c>.
        /// </returns>
        public bool InsertIsEnabled()
        {
            return this.DocumentModel != null && this.CurrentItem != null;
        }

        #endregion

        #region Replace

        [Command]
        public void Replace()
        {
            // Like Insert, this needs a non-null DocumentModel. ReplaceIsEnabled checks that and
            // asks the document through CanReplace.
            this.DocumentModel.Replace(this.CurrentItem);
        }

        /// <summary>
        /// Determines whether this instance [can Replace].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can Replace]; otherwise, <c>false</c>.
        /// </returns>
        public bool ReplaceIsEnabled()
        {
            // Short-circuiting keeps CanReplace from being called when there is no document or the
            // current item is null.
            return this.DocumentModel != null && this.CurrentItem != null
                   && this.DocumentModel.CanReplace(this.CurrentItem);
        }

        #endregion

        #endregion
    }

    #endregion
}
