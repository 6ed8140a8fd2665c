/*
 * A tabbed UI service whose constructor passes enableBrowserState for two base-constructor
 * arguments.
 */
using System.Windows;

namespace Belrelio
{
    public class UIService : TabbbedUIServiceBase
    {
        public UIService(IContainer container, NavigationRouter router, bool enableBrowserState)
            : base(container, router, enableBrowserState, enableBrowserState)
        {
        }
    }
}
