/*
 * Do receives an action that has callbacks for a returned value and for an exception.
 */
using System;

namespace Belrelio
{
    public interface IOperationAction<in T>
    {
        void OnReturn(T value);
        void OnException(Exception exception);
    }

    public interface IOperationResult<out T>
    {
        void Do(IOperationAction<T> action);
    }
}
