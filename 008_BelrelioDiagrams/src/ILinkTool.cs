namespace Belrelio.Diagrams
{
    using Belrelio.Drawing.Connections;

    /// <summary>
    /// Link tool.
    /// </summary>
    public interface ILinkTool
    {
        /// <summary>
        /// Gets the connect target manager.
        /// </summary>
        /// <value>Tge connect target manager.</value>
        ConnectTargetsManager Manager
        {
            // Exposes the manager that the link tool uses for its connection targets; implementers
            // only provide a getter.
            get;
        }
    }
}
