/*
 * Base for tools that edit the selection. It gives lazy access to the selection, change-tracking,
 * snapping and clipboard services. Each property resolves its service from the container on first
 * read and caches it in its backing field, so resolution happens on first use rather than at
 * construction. Subclasses such as SelectToolBase read these properties from their mouse and
 * keyboard handlers.
 */
namespace Belrelio.Drawing
{
	public class ManipulationTool : BasicTool
	{
		public ManipulationTool(IContainer container)
			: base(container)
        { }

        public SelectionService SelectionService
        {
            get
            {
                // A null field means the service has not been resolved yet. Later reads return the
                // cached instance without asking the container again.
                if (selectionService == null)
                {
                    selectionService = this.Container.Resolve<SelectionService>();
                }
                return selectionService;
            }
        }
        SelectionService selectionService;

        public ChangeTracker ChangeTracker
        {
            get
            {
                if (changeTracker == null)
                {
                    changeTracker = this.Container.Resolve<ChangeTracker>();
                }
                return changeTracker;
            }
        }
        ChangeTracker changeTracker;

        /// <summary>
        /// Resolved through the interface, so whichever ISnapService the container registers is
        /// used.
        /// </summary>
        public ISnapService SnapService
        {
            get
            {
                if (snapService == null)
                {
                    snapService = this.Container.Resolve<ISnapService>();
                }
                return snapService;
            }
        }
        ISnapService snapService;

        public ClipboardService ClipboardService
        {
            get
            {
                if (clipboardService == null)
                {
                    clipboardService = this.Container.Resolve<ClipboardService>();
                }
                return clipboardService;
            }
        }
        ClipboardService clipboardService;
    }
}
