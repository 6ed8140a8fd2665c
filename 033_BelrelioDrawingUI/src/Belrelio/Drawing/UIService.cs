/*
 * A UI service built on TabbbedUIServiceBase that passes false as the base's third argument and
 * forwards the browser-title flag.
 */
using System;
using System.Windows;
using Belrelio.Framework;

namespace Belrelio.Drawing
{
    public class UIService : Belrelio.TabbbedUIServiceBase
    {
        public UIService(IContainer container, NavigationRouter router, Boolean enableBrowserTitle = true)
            : base(container, router, false, enableBrowserTitle)
        {
        }
    }
}
