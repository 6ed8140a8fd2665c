using Belrelio;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using Belrelio.Diagrams.DesignTime;
using Belrelio.Drawing.DesignTime;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Connections.DesignTime;
using Belrelio.Drawing.UI;
using Belrelio.Drawing.Diagnostics;
using Belrelio.Drawing.Services;
using System.Diagnostics.Contracts; 

namespace Belrelio.Diagrams.UI
{ 
    /// <summary>
    /// Represents the basic class for iniitializers of containers that works with the diagram framework entities
    /// </summary>
    public abstract class DiagramContainerInitializerBase : ContainerInitializer
    {
        /// <summary>
        /// Initializes the container instance
        /// </summary>
        /// <param name="container">
        /// Container instance to be initialized
        /// </param>
        /// <param name="assemblies">
        /// Assemblies that should be used for initialization
        /// </param>
        public DiagramContainerInitializerBase(Container container, IEnumerable<Assembly> assemblies) : base(container, assemblies)
        { 
        }
        /// <summary>
        /// Creates the instance of smart tags executor that will be provided to diagram tool
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract ISmartTagExecutor CreateSmartTagExecutor();
        /// <summary>
        /// Creates the provider that will be used to work with clipboard
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract IClipboardProvider CreateClipboardProvider();
        /// <summary>
        /// Creates the executor for hyperlinks. The hyperlink handling can be vary depending on client app
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract IHyperlinkExecutor CreateHyperlinkExecutor();
        /// <summary>
        /// Creates the view settings
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract IViewSettings CreateViewSettings();
        /// <summary>
        /// Creates the instance of <see cref="CompositionTargetService" /> class that provides the logic to update some elements of composition automatically when CompositionTarget is rendering
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract ICompositionTargetService CreateCompositeTargetService();
        /// <summary>
        /// Creates the service that provides queries to server to serialize objects into strings and restore the objects from strings
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract SerializationService CreateSerializationService();
        /// <summary>
        /// Creates the service that provides items to toolbox
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract ToolboxService CreateToolboxService();
        /// <summary>
        /// Creates the i u i service instance
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract IUIService CreateUIService();
        /// <summary>
        /// Initializes the services
        /// </summary>
        protected override void InitServices()
        {
            // Each service is created and registered only when the container has no registration
            // for its type yet. A host that registers its own implementation before initialization
            // keeps it, and the matching Create method is then never called.
            if (!Container.IsRegistered(typeof(ISmartTagExecutor)))
                Container.RegisterInstance<ISmartTagExecutor>(typeof(ISmartTagExecutor), CreateSmartTagExecutor());
            // The clipboard provider follows the same rule. When an instance is already
            // registered, CreateClipboardProvider is skipped entirely.
            if (!Container.IsRegistered(typeof(IClipboardProvider)))
                Container.RegisterInstance<IClipboardProvider>(typeof(IClipboardProvider), CreateClipboardProvider());
            // Hyperlink handling depends on the client app, so a preregistered executor wins over
            // the factory default.
            if (!Container.IsRegistered(typeof(IHyperlinkExecutor)))
                Container.RegisterInstance<IHyperlinkExecutor>(typeof(IHyperlinkExecutor), CreateHyperlinkExecutor());
            // The view settings are created at most once per container by this method. A later
            // call does not replace an instance that is already registered.
            if (!Container.IsRegistered(typeof(IViewSettings)))
                Container.RegisterInstance<IViewSettings>(typeof(IViewSettings), CreateViewSettings());
            // The Create method name here says "Composite" while the registered type says
            // "Composition". Overrides must use the method name as declared.
            if (!Container.IsRegistered(typeof(ICompositionTargetService)))
                Container.RegisterInstance<ICompositionTargetService>(typeof(ICompositionTargetService), CreateCompositeTargetService());
            // The check is made against the concrete SerializationService type, not an interface.
            // A registration under a base or interface type does not count as present.
            if (!Container.IsRegistered(typeof(SerializationService)))
                Container.RegisterInstance<SerializationService>(typeof(SerializationService), CreateSerializationService());
            // The toolbox service is also keyed by its concrete class. Only an exact
            // ToolboxService registration will suppress creation.
            if (!Container.IsRegistered(typeof(ToolboxService)))
                Container.RegisterInstance<ToolboxService>(typeof(ToolboxService), CreateToolboxService());
            // The UI service comes last. This is only the order of the checks; the shown code
            // gives no proof that later factories depend on earlier registrations.
            if (!Container.IsRegistered(typeof(IUIService)))
                Container.RegisterInstance<IUIService>(typeof(IUIService), CreateUIService());
        }
    }
}
