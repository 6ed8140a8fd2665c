/*
 * Adds groups to a toolbox list and exposes an integer priority.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public interface IToolboxBuilder
    {
        int Priority { get; }

        void BuildToolbox(IList<ToolboxGroup> groups);
    }
}
