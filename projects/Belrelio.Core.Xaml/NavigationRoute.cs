using System;

namespace Belrelio
{
    /// <summary>
    /// Pairs a link type with the view type shown for it.
    /// </summary>
    public class NavigationRoute
    {
        public Type LinkType { get; set; }

        public Type ControlType { get; set; }
    }
}
