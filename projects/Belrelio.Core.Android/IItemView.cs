namespace Belrelio.Core
{
    /// <summary>
    /// A row view of a list adapter: the adapter hands it its item through Value.
    /// </summary>
    public interface IItemView<T>
    {
        T Value { get; set; }
    }

    /// <summary>
    /// A row view of a tree list.
    /// </summary>
    public interface ITreeViewElement<T> : IItemView<T>
    {
    }
}
