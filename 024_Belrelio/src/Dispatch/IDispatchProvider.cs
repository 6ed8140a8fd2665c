using System;

namespace Belrelio.Dispatch
{
    /// <summary>
    /// Provides service provider for IDispatchScope
    /// </summary>
    [ExcludeDocumentation]
    internal interface IDispatchProvider
    {
        /// <summary>
        /// Resolve the service -> implementation for defined key
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>Service</returns>
        object Resolve(object key);

        /// <summary>
        /// When true, resolution may fall back to implementations registered for base keys; compare
        /// IInheritableImplementation.
        /// </summary>
        bool SupportInheritance { get; }

        /// <summary>
        /// Interface Type
        /// </summary>
        Type InterfaceType { get; }
    }
    /// <summary>
    /// Provides service provider for IDispatchScope
    /// </summary>
    /// <typeparam name="TKey">Type of key</typeparam>
    /// <typeparam name="TInterface">Interface</typeparam>
    [ExcludeDocumentation]
    internal interface IDispatchProvider<TKey, TInterface> : IDispatchProvider
    {
        /// <summary>
        /// Resolve the service -> implementation for defined key
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>Service</returns>
        new TInterface Resolve(TKey key);
    }
}
