/*
 * Default settings for a kind of diagram document: no toolbox groups, the common port connection
 * strategy, a "Common" toolbox group and a routing border of 10. Subclasses override what differs.
 */
using System.Collections.Generic;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    public abstract class DocumentType:Automated
    {
        public virtual IList<string> GetToolboxGroups()
        {
            // A new list is built on every call, so callers can change it without affecting
            // others.
            return new List<string>();
        }

        public virtual IPortConnectionStrategy GetPortConnectionStrategy()
        {
            return new CommonPortConnectionStrategy();
        }

        public virtual string DefaultToolboxGroupName
        {
            get { return "Common"; }
        }

        /// <summary>
        /// Smallest border kept round shapes when the connections are routed.
        /// </summary>
        public virtual int LayoutMinBorder
        {
            get { return 10; }
        }
    }
}
