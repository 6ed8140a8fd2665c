using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// One open animation: its scenes, the view of the current scene and the animation (timeline) service.
    /// </summary>
    public class DocumentModel : DocumentModelBase, IDocumentModel<Document>
    {
        private Dictionary<Scene, PageViewModel> views = new Dictionary<Scene, PageViewModel>();
        private DrawingViewModel viewModel;
        private bool supportsMultiplePages = true;
        private IFile fileSource;
        private Document document;
        private Scene scene;
        private ToolboxItem insertItem;

        /// <summary>
        /// Opens the document in a new model; a blank or whitespace name falls back to "New animation".
        /// </summary>
        public DocumentModel(IContainer container, Document document, string name)
            : base(container)
        {
            DocumentName = "New animation";

            LocalContainer.RegisterInstance<AnimatorProjector>(typeof(IProjector), AnimatorProjector.Instance);
            AnimationService = LocalContainer.RegisterInstance<AnimationService>(typeof(AnimationService), new AnimationService(LocalContainer));
            SelectTool = new PlacementTool(LocalContainer);
            InsertTool = new ToolActivator(this, new InsertItemTool(LocalContainer, this));

            if (!String.IsNullOrWhiteSpace(name))
            {
                DocumentName = name;
            }
            Document = document;
            Scene = document.Scenes.Count > 0 ? document.Scenes[0] : null;
            Tool = SelectTool;
            // Opening a document is not a change of it.
            IsDocumentModified = false;
        }

        public AnimationService AnimationService { get; private set; }

        public Tool SelectTool { get; private set; }

        /// <summary>
        /// Switched on to insert <see cref="InsertItem"/> at the next click on the scene.
        /// </summary>
        public ToolActivator InsertTool { get; private set; }

        /// <summary>
        /// The toolbox item that the insert tool places.
        /// </summary>
        public ToolboxItem InsertItem
        {
            get { return insertItem; }
            set
            {
                if (insertItem != value)
                {
                    insertItem = value;
                    RaisePropertyChanged(nameof(InsertItem));
                }
            }
        }

        public IFile FileSource
        {
            get { return fileSource; }
            set
            {
                if (fileSource != value)
                {
                    fileSource = value;
                    RaisePropertyChanged(nameof(FileSource));
                }
            }
        }

        public string Guid { get; set; }

        public Document Document
        {
            get { return document; }
            private set
            {
                if (document != value)
                {
                    document = value;
                    RaisePropertyChanged(nameof(Document));
                }
            }
        }

        /// <summary>
        /// The scene shown and edited; each scene keeps one view model, and its current timeline goes to the
        /// animation service.
        /// </summary>
        public Scene Scene
        {
            get { return scene; }
            set
            {
                if (scene != value)
                {
                    SelectionService.Clear();
                    scene = value;
                    RaisePropertyChanged(nameof(Scene));
                    if (scene != null)
                    {
                        ViewModel = views.GetOrCreate(scene, s => new PageViewModel(s, AnimatorProjector.Instance, LocalContainer));
                        if (scene.CurrentTimeline != null)
                        {
                            AnimationService.Setup(scene.CurrentTimeline, scene.CurrentTime);
                        }
                    }
                    UpdateCommands();
                }
            }
        }

        public override DrawingViewModel ViewModel
        {
            get { return viewModel; }
            protected set
            {
                if (viewModel != value)
                {
                    viewModel = value;
                    RaisePropertyChanged(nameof(ViewModel));
                }
            }
        }

        public override bool SupportsMultiplePages
        {
            get { return supportsMultiplePages; }
            set
            {
                if (supportsMultiplePages != value)
                {
                    supportsMultiplePages = value;
                    RaisePropertyChanged(nameof(SupportsMultiplePages));
                }
            }
        }

        /// <summary>
        /// Animations have no document theme.
        /// </summary>
        public override IStyleProvider Theme
        {
            get { return null; }
        }

        protected override IEnumerable<ICompositeDrawingElement> GetAllPages()
        {
            return Document.Scenes;
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Called once per rendered frame: advances a playing timeline.
        /// </summary>
        public void OnTick()
        {
            AnimationService.OnTick();
        }
    }
}
