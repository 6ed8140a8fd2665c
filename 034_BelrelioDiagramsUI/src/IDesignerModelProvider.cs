using Belrelio;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// Provides access to classes implements the IModel interface
    /// </summary>
    public interface IDesignerModelProvider
    {
        /// <summary>
        /// Exposes the current designer model; implementations decide whether it may be null.
        /// </summary>
        DesignerModel Model { get; }
    }
}
