namespace Belrelio.Dispatch
{
    /// <summary>
    /// Will act as full replacement when it comes to dependency injecting
    /// </summary>
    [ExcludeDocumentation]
    public abstract class StatefulImplementation<TKey> : IStatefulImplementation
    {
        /// <summary>
        /// Gets the IoC container.
        /// </summary>
        /// <value>The IoC container.</value>
        public IContainer Container
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public TKey Key
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes the specified implementation.
        /// </summary>
        /// <param name="container">The IoC container.</param>
        /// <param name="key">A reference to a key.</param>
        public virtual void Init(IContainer container, object key)
        {
            // Container is set before the cast, so a failing cast leaves it assigned while Key
            // keeps its old value.
            this.Container = container;
            // Throws unless key is a TKey; a null key also throws when TKey is a value type.
            this.Key = (TKey)key;
        }
    }
}
