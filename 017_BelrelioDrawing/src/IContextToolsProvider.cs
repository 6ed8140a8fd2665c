using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Dispatch interface, provides information about contextual tools to show while editing element.
    /// </summary>
    [DispatchInterface(Key = typeof(object), ImplementationInterface = typeof(IContextToolsProviderImplementation), Applicator = typeof(ContextToolsProviderApplicator), SupportInheritance = true)]
    public interface IContextToolsProvider
    {
        /// <summary>
        /// Dispatched per element, showing or hiding its contextual tools.
        /// </summary>
        void ShowContextTools();
        void HideContextTools();
    }

    /// <summary>
    /// Implementation side, with the target element passed explicitly.
    /// </summary>
    public interface IContextToolsProviderImplementation
    {
        void ShowContextTools(object element);
        void HideContextTools(object element);
    }
}
