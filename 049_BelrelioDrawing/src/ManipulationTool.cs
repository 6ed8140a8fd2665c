/*
 * Tool base that adds lazily resolved access to the selection, change-tracking, adorner, snap and
 * clipboard services. Each getter asks the container on its first read and caches the result in
 * its field. The container therefore only needs a service by the time that service is first used,
 * and later reads return the cached instance.
 */
namespace Belrelio.Drawing
{
    public class ManipulationTool : BasicTool
    {
        private SelectionService selectionService;
        private ChangeTracker changeTracker;
        private AdornersService adornersService;
        private ISnapService snapService;
        private ClipboardService clipboardService;

        public ManipulationTool(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// If Resolve returned null, the field would stay null and the lookup would repeat on the
        /// next read.
        /// </summary>
        public SelectionService SelectionService
        {
            get
            {
                if(selectionService == null)
                    selectionService = Container.Resolve<SelectionService>();
                return selectionService;
            }
        }

        public ChangeTracker ChangeTracker
        {
            get
            {
                if(changeTracker == null)
                    changeTracker = Container.Resolve<ChangeTracker>();
                return changeTracker;
            }
        }

        public AdornersService AdornersService
        {
            get
            {
                if(adornersService == null)
                    adornersService = Container.Resolve<AdornersService>();
                return adornersService;
            }
        }

        public ISnapService SnapService
        {
            get
            {
                if (snapService == null)
                    snapService = Container.Resolve<ISnapService>();
                return snapService;
            }
        }

        public ClipboardService ClipboardService
        {
            get
            {
                if (clipboardService == null)
                    clipboardService = Container.Resolve<ClipboardService>();
                return clipboardService;
            }
        }
    }
}
