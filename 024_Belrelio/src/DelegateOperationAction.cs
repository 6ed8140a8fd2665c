/*
 * Wraps two optional callbacks as an IOperationAction<T>, sending a returned value to the first
 * and an exception to the second.
 */
namespace Belrelio
{
  using System;

  public sealed class DelegateOperationAction<T> : IOperationAction<T>
  {
    private Action<T> onReturn;
    private Action<Exception> onException;

    public DelegateOperationAction(Action<T> onReturn, Action<Exception> onException)
    {
      this.onReturn = onReturn;
      this.onException = onException;
    }

    public void OnReturn(T value)
    {
      if (onReturn != null)
        onReturn(value);
    }

    public void OnException(Exception exception)
    {
      // With no exception callback the exception is rethrown rather than dropped; a missing return
      // callback just skips the value.
      if (onException != null)
        onException(exception);
      else
        throw exception;
    }
  }
}
