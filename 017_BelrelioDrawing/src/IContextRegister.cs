using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Interface, which should be implemented by pages or other elements, which provides some context tasks.
    /// For example, if element registers some contextual command bars, these bars execution context will be available only
    /// when element implements this interface and attached to the hierarchy above command executor.
    /// </summary>
    [DispatchInterfaceAttribute()]
    public interface IContextRegister
    {
        /// <summary>
        /// This method is called each time application should route current active context.
        /// Implementation should create or update dispatch scopes and populate current context from source elements.
        /// </summary>
        void Register(IDispatchScope scope);
    }
}
