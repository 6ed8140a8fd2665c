using Belrelio;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using Belrelio.Diagrams.DesignTime;
using Belrelio.Drawing.DesignTime;
using Belrelio.Drawing.UI;
using Belrelio.Drawing.Diagnostics;
using Belrelio.Drawing.Services;
using System.Windows.Media;
using Belrelio.Drawing.Connections;
using System.Diagnostics.Contracts; 

namespace Belrelio.Diagrams.UI
{ 
    /// <summary>
    /// Base class for Diagram containers initialization
    /// </summary>
    public class DiagramContainerInitializer : DiagramContainerInitializerBase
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
        public DiagramContainerInitializer(Container container, IEnumerable<Assembly> assemblies) : base(container, assemblies)
        {
        }
        /// <summary>
        /// Creates the smart tags executor
        /// </summary>
        /// <returns>
        /// </returns>
        protected override ISmartTagExecutor CreateSmartTagExecutor()
        {
            return new ContextMenuSmartTagsExecutor();
        }
        /// <summary>
        /// Creates the clipboard provider
        /// </summary>
        /// <returns>
        /// </returns>
        protected override IClipboardProvider CreateClipboardProvider()
        {
            return new InternalClipboardProvider();
        }
        /// <summary>
        /// Creates the hyperlink executor
        /// </summary>
        /// <returns>
        /// </returns>
        protected override IHyperlinkExecutor CreateHyperlinkExecutor()
        {
            return new HyperlinkExecutor();
        }
        /// <summary>
        /// Creates the view settings instance
        /// </summary>
        /// <returns>
        /// </returns>
        protected override IViewSettings CreateViewSettings()
        {
            // These are the defaults: a shadowed page template on a light grey background (RGB
            // 242,242,242, fully opaque), with scroll bars shown.
            return new ViewSettings ()
            {
                ViewTemplate = Belrelio.Drawing.PageTemplates.PageViewShadowed,
                ViewBackground = new SolidColorBrush (Color.FromArgb (0xFF, 242, 242, 242)),
                ShowScrollBars = true
            };
        }
        /// <summary>
        /// Creates the instance of composition target service
        /// </summary>
        /// <returns>
        /// </returns>
        protected override ICompositionTargetService CreateCompositeTargetService()
        {
            // The service is returned already active, so automatic updates on rendering apply from
            // the moment it is registered.
            return new CompositionTargetService ()
            {
                IsActive = true
            };
        }
        /// <summary>
        /// Creates the service that provides connection to the server that allows to serialize and restore the objects from string
        /// </summary>
        /// <returns>
        /// </returns>
        protected override SerializationService CreateSerializationService()
        {
            SerializationService result = new SerializationService ();
            // The new service is added to TypeRegisterServices before it is returned. Without this
            // step it would not be included in that collection's processing.
            TypeRegisterServices.Add (result);
            return result;
        }
        /// <summary>
        /// Creates the service that provides items to toolbox
        /// </summary>
        /// <returns>
        /// </returns>
        protected override ToolboxService CreateToolboxService()
        {
            ToolboxService result = new ToolboxService ()
            {
                DefaultTheme = ThemeBuilder.BuildDefaultTheme ()
            };
            // The toolbox service joins TypeRegisterServices after its default theme is built, so
            // the theme is already set when it is added.
            TypeRegisterServices.Add (result);
            return result;
        }
        /// <summary>
        /// Creates the i u i service object
        /// </summary>
        /// <returns>
        /// </returns>
        protected override IUIService CreateUIService()
        {
            // The navigator is created here and also added to TypeRegisterServices. The same
            // instance is then handed to the UI service.
            NavigationRouter navigator = new NavigationRouter ();
            TypeRegisterServices.Add (navigator);
            // The UI service receives the container itself. Tab previews are switched off, and the
            // constructor's third argument is false.
            return new UIService (Container, navigator, false)
            {
                SupportTabsPreviews = false
            };
        }
    }
}
