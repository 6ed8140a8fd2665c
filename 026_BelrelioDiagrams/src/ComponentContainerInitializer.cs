/*
 * Adds no behavior of its own: the constructor passes the container and assembly list straight to
 * the base initializer.
 */
using System.Collections.Generic;
using System.Reflection;
using Belrelio.Diagrams.UI;

namespace Belrelio.Diagrams
{
    class ComponentContainerInitializer : DiagramContainerInitializer
    {
        public ComponentContainerInitializer(Container container, IEnumerable<Assembly> assemblies)
            : base(container, assemblies)
        {
        }
    }
}
