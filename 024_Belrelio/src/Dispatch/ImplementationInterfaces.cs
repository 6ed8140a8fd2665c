/*
 * Contracts an implementation object can take: setup from a container, with or without a key;
 * links to base and top implementations; and extension lookup that receives a factory callback.
 */
using System;

namespace Belrelio.Dispatch
{
    [ExcludeDocumentation]
    public interface IStatefulImplementation
    {
        void Init(IContainer container, object key);
    }

    [ExcludeDocumentation]
    public interface IStatelessImplementation
    {
        void Init(IContainer container);
    }

    [ExcludeDocumentation]
    public interface IInheritableImplementation
    {
        void SetBase(object baseImplementation);
        void SetTop(object topImplementation);
    }

    [ExcludeDocumentation]
    public interface ISupportExtensions
    {
        object GetExtension(Type extensionType, Func<object, object> createExtension);
    }
}
