/*
 * Supplies gallery data. The group list is read from the gallery service once at construction.
 * LoadRecentItemsAsync later fills the recent-files list and keeps an optional user-templates
 * group in step with the template files reported by the parent's file model. That group is
 * inserted at index 1 when templates exist, refilled on every call, and removed again when none
 * are returned. Groups is an observable collection changed in place, so only the RecentItems
 * reassignment raises a property change.
 */
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace Belrelio.Diagrams
{
    public class GalleryModel : ChildViewModel<DesignerModel>
    {
        private ObservableCollection<GalleryGroup> groups;
        private List<RecentGalleryItem> recentItems;
        /// <summary>
        /// Non-null exactly while the templates group is present in groups.
        /// </summary>
        GalleryGroup templatesGroup = null;

        public GalleryModel(IContainer container, DesignerModel parent)
            : base(container, parent)
        {
            Features = Container.Resolve<IFeaturesService>();
            Init();
        }

        public IFeaturesService Features { get; private set; }

        public string Title
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["ApplicationName"];
            }
        }

        public ObservableCollection<GalleryGroup> Groups
        {
            get
            {
                return groups;
            }
            private set
            {
                groups = value;
                RaisePropertyChanged("Groups");
            }
        }

        public List<RecentGalleryItem> RecentItems
        {
            get
            {
                return recentItems;
            }
            private set
            {
                recentItems = value;
                RaisePropertyChanged("RecentItems");
            }
        }

        private void Init()
        {
            // Assigns the field directly, so no Groups notification is raised; this runs inside
            // the constructor.
            groups = new ObservableCollection<GalleryGroup>(Container.Resolve<IGalleryService>().GetGroups());
        }

        /// <summary>
        /// Declared async void, so callers cannot await its completion; the recent-file and
        /// template requests run one after the other.
        /// </summary>
        public async void LoadRecentItemsAsync()
        {
            RecentItems = await ParentModel.FileModel.GetRecentFiles();
            List<TemplateGalleryItem> templates = await ParentModel.FileModel.GetTemplateFiles();
            if(templates != null && templates.Count > 0)
            {
                if(this.templatesGroup == null)
                {
                    this.templatesGroup = new GalleryGroup() { Title = LS.GetString("GalleryItem", "UserTemplates", "User Templates") };
                    // Index 1 places the group after the first service group; groups must already
                    // hold at least one item, or Insert throws.
                    groups.Insert(1, this.templatesGroup);
                }
                // Cleared and refilled instead of replaced, so the same group object stays in the
                // collection and bound views update item by item.
                this.templatesGroup.Items.Clear();
                foreach (var item in templates)
                    this.templatesGroup.Items.Add(item);
            }
            else 
            {
                // A null or empty template list removes the group and clears the field, so the
                // next non-empty load inserts a fresh group.
                if(this.templatesGroup != null)
                {
                    groups.Remove(this.templatesGroup);
                    this.templatesGroup = null;
                }
            }
        }

    }
}
