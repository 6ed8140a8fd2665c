namespace Belrelio.Drawing.UI
{
    /// <summary>
    ///   Implements model that use container of sub models.
    /// </summary>
    public interface IDocumentModel
    {
        /// <summary>
        ///   Gets the collection of child models.
        /// </summary>
        /// <value> The collection of child models. </value>
        SubModelCollection SubModels { get; }
    }
}
