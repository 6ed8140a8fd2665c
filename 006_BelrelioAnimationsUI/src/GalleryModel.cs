    /*
     * Backs the gallery screen. The constructor fills Groups from the gallery service.
     * LoadRecentItemsAsync then asks the parent's file model for recent files and template files.
     * Recent files replace RecentItems. Template files go into a user templates group that is
     * created, refilled or removed as the results require. The templatesGroup field keeps that
     * group between loads, so it is added to Groups at most once.
     */
    using System;
    using System.Collections.Generic;
    using Belrelio.Drawing.UI;
    using Belrelio.Drawing;
    using System.Collections.ObjectModel;

    namespace Belrelio.Animations.UI
    {
        public class GalleryModel : ChildViewModel<DesignerModel>
        {
            public GalleryModel(IContainer container, DesignerModel parent)
                : base(container, parent)
            {
                Features = container.Resolve<IFeaturesService>();
                Init();

            }
            public IFeaturesService Features { get; private set; }
            public string Title
            {
                get
                {
                    // Resolves the application constants on every read and casts the
                    // "ApplicationName" entry to string.
                    return (string)Container.Resolve<IApplicationConstants>()["ApplicationName"];
                }
            }
            private ObservableCollection<GalleryGroup> groups;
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

        private List<RecentGalleryItem> recentItems;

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
                // Sets the field rather than the property, so no change notification is raised
                // while the constructor runs.
                groups = new ObservableCollection<GalleryGroup>(Container.Resolve<IGalleryService>().GetGroups());
            }
        private GalleryGroup templatesGroup;
        /// <summary>
        /// Because this is async void, callers can't await it, and control returns to them at the
        /// first await.
        /// </summary>
        public async void LoadRecentItemsAsync()
            {
               
                var items = await ParentModel.FileModel.GetRecentFiles();

                RecentItems = items;

                var templates = await ParentModel.FileModel.GetTemplateFiles();

                if (templates != null && templates.Count > 0)
                {
                    if (templatesGroup == null)
                    {
                        templatesGroup = new GalleryGroup()
                        {
                            Title = LS.GetString("GalleryItem", "UserTemplates", "User Templates")
                        };
                        // Index 1 puts user templates after the first group. Groups must already
                        // hold at least one group, or Insert throws.
                        groups.Insert(1, templatesGroup);
                    }
                    // Refilling the same group object keeps its place in Groups across repeated
                    // loads.
                    templatesGroup.Items.Clear();
                    foreach(var item in templates)
                    {
                        templatesGroup.Items.Add(item);
                    }
                }
                else
                {
                    // A null or empty template list removes the group and clears the field, so a
                    // later load recreates it.
                    if (templatesGroup != null)
                    {
                        groups.Remove(templatesGroup);
                        templatesGroup = null;
                    }
                }

            }

        }
    }
