/*
 * Backs a clipart search panel that queries one selectable source a page at a time and collects
 * the results in an observable list. Search resets the list and counters and starts the first
 * page. LoadMore fetches the next page for the same query, and changing Source runs the search
 * again. A version counter shared by these paths drops any response that arrives after a newer
 * Search has started. The busy, empty, error and has-more flags, along with the loaded and total
 * counts, are raised as property changes.
 */
using Belrelio.Drawing.UI;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Belrelio.Diagrams.UI
{
    public class ClipartModel : ChildViewModel<DesignerModel>
    {
        /// <summary>
        /// The initial source is assigned to the field rather than through the Source setter, so no
        /// search runs at construction. The field initializer for sources has already run by this
        /// point.
        /// </summary>
        public ClipartModel(IContainer container, DesignerModel parent) : base(container, parent)
        {
            this.source = this.sources[0];
        }

        private string searchText;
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
                    this.RaisePropertyChanged(nameof(this.SearchText));
                }
            }
        }

        private List<ClipartSource> sources = new List<ClipartSource>()
        {
            new IconFinderSource(),
            new OpenClipartSource(),
        };
        public List<ClipartSource> Sources => this.sources;

        private ClipartSource source;
        public ClipartSource Source
        {
            get
            {
                return this.source;
            }
            set
            {
                if(this.source != value)
                {
                    this.source = value;
                    this.RaisePropertyChanged(nameof(this.Source));
                    // Choosing another source starts a new search with the current SearchText.
                    this.Search();
                }
            }
        }

        private ObservableCollection<ClipartInfo> icons = new ObservableCollection<ClipartInfo>();
        public ObservableCollection<ClipartInfo> Icons => this.icons;

        /// <summary>
        /// Starts true and is updated only after a successful page. It is therefore still true
        /// while the first page loads and after a first-page error.
        /// </summary>
        private bool isEmpty = true;
        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
            private set
            {
                if (this.isEmpty != value)
                {
                    this.isEmpty = value;
                    this.RaisePropertyChanged(nameof(this.IsEmpty));
                }
            }
        }

        private bool isBusy;
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            private set
            {
                if (this.isBusy != value)
                {
                    this.isBusy = value;
                    this.RaisePropertyChanged(nameof(this.IsBusy));
                }
            }
        }

        private bool hasMoreItems = false;
        public bool HasMoreItems
        {
            get
            {
                return this.hasMoreItems;
            }
            private set
            {
                if (this.hasMoreItems != value)
                {
                    this.hasMoreItems = value;
                    this.RaisePropertyChanged(nameof(this.HasMoreItems));
                    this.UpdateCommands();
                }
            }
        }

        private int totalIcons = 0;
        public int TotalIcons
        {
            get => this.totalIcons;
            private set
            {
                if(this.totalIcons != value)
                {
                    this.totalIcons = value;
                    this.RaisePropertyChanged(nameof(this.TotalIcons));
                }
            }
        }

        private int loadedIcons = 0;
        public int LoadedIcons
        {
            get => this.loadedIcons;
            private set
            {
                if(this.loadedIcons != value)
                {
                    this.loadedIcons = value;
                    this.RaisePropertyChanged(nameof(this.LoadedIcons));
                }
            }
        }

        private bool isError = false;
        public bool IsError
        {
            get
            {
                return this.isError;
            }
            private set
            {
                if(this.isError != value)
                {
                    this.isError = value;
                    this.RaisePropertyChanged(nameof(this.IsError));
                }
            }
        }

        [Command]
        public void Search()
        {
            this.icons.Clear();
            this.LoadedIcons = 0;
            this.TotalIcons = 0;
            this.pageNumber = 0;
            this.IsError = false;
            // Bumping the version makes any SearchCore still awaiting an earlier query discard its
            // result.
            this.searchVersion++;

            // SearchCore is started without being awaited, so Search returns once the request is
            // under way. Exceptions are handled inside SearchCore.
            this.SearchCore();
        }

        /// <summary>
        /// pageNumber counts the pages already loaded for the current query and is the page index
        /// passed to the source.
        /// </summary>
        const int pageSize = 30;
        int pageNumber = 0;
        int searchVersion = 0;
        async Task SearchCore()
        {
            this.IsBusy = true;
            // The version is captured before the await, so it identifies the query this call
            // belongs to.
            int version = this.searchVersion;
            try
            {
                var result = await this.source.Search(this.SearchText, pageSize, this.pageNumber);
                // A stale response returns without touching IsBusy or any counter, so the state
                // set by the newer search is left alone.
                if (version != this.searchVersion)
                {
                    return;
                }
                this.TotalIcons = result.Total;
                this.AddIcons(result.Icons);
                this.IsBusy = false;
                this.IsEmpty = this.icons.Count == 0;
                this.LoadedIcons += result.Icons.Count;
                // With a Total of 75 and pages of 30, loaded counts of 30 and 60 keep HasMoreItems
                // true, and 75 makes it false.
                this.HasMoreItems = this.TotalIcons > this.LoadedIcons;
                this.IsError = false;
                // pageNumber advances only on success, so a LoadMore after an error asks for the
                // same page again.
                this.pageNumber++;
            }
            catch
            {
                if (version != this.searchVersion)
                {
                    return;
                }
                // Any exception from the current search clears the busy state and sets IsError. Icons that were already
                // loaded stay in the list.
                this.IsBusy = false;
                this.IsError = true;
            }
        }

        private void AddIcons(IList<ClipartInfo> icons)
        {
            foreach(var icon in icons)
            {
                this.icons.Add(icon);
            }
        }

        [Command]
        public void LoadMore()
        {
            // LoadMore does not bump the version, so its page is appended to the current query's
            // results unless a Search starts before it returns.
            this.SearchCore();
        }

        /// <summary>
        /// Mirrors HasMoreItems, whose setter calls UpdateCommands on each change.
        /// </summary>
        public bool LoadMoreIsEnabled()
        {
            return this.HasMoreItems;
        }
    }
}
