using System;

namespace Belrelio
{
    /// <summary>
    /// Binds implementationType as the implementation of interfaceType for the given dispatchType.
    /// </summary>
    [ExcludeDocumentation]
    public interface IDispatchScope
    {
        /// <summary>
        /// Registers the implementation.
        /// </summary>
        /// <param name="dispatchType">Type of the dispatch.</param>
        /// <param name="interfaceType">Type of the interface.</param>
        /// <param name="implementationType">Type of the implementation.</param>
        void RegisterImplementation(Type dispatchType, Type interfaceType, Type implementationType);
    }
}
