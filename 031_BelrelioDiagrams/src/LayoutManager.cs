using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Routes the connections of a page. A change that moves a connection's ends marks the routes
    /// dirty; the routes are laid out again on the next update.
    /// </summary>
    public class LayoutManager
    {
        private const int MinBorder = 10;

        private readonly Page page;

        public LayoutManager(Page page)
        {
            this.page = page;
            IsDirty = true;
        }

        public bool IsDirty { get; private set; }

        public void InvalidateRoutes()
        {
            IsDirty = true;
        }

        /// <summary>
        /// Lays out the routes of all the page's connections, around obstacles, by the port
        /// strategy of the document's type.
        /// </summary>
        public void Update()
        {
            var documentType = page.GetDocument()?.DocumentType;
            var strategy = documentType?.GetPortConnectionStrategy();
            new ConnectionLayoutEngine().LayoutConnections(page, strategy, true, documentType?.LayoutMinBorder ?? MinBorder);
            IsDirty = false;
        }

        /// <summary>
        /// Updates when the routes are dirty and layout is not suspended.
        /// </summary>
        public void UpdateIfDirty(bool isSuspended)
        {
            if (IsDirty && !isSuspended)
                Update();
        }
    }
}
