/*
 * Chains and produces IOperationResult values: each helper creates a fresh AsyncOperationResult,
 * routes an outcome into its OnReturn or OnException, and returns it so callers can keep chaining.
 * The Do overloads subscribe through DoInternal, which wraps two callbacks in a
 * DelegateOperationAction. The transforming overloads map the value and turn any exception thrown
 * by the mapping into the new result's error. The background variants run work on the thread pool
 * and post the outcome back through Deployment.Current.Dispatcher, so the returned result is
 * completed on the dispatcher thread. WithDelay uses a one-shot DispatcherTimer, while AsAsync and
 * ReturnAsAsync complete their result before returning it.
 */
using System;
using System.Windows;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Belrelio
{
  public static class OperationResult
  {
    #region Do extension methods

    /// <summary>
    /// Every Do overload funnels through here; it adapts two delegates into the single action
    /// object that IOperationResult.Do accepts.
    /// </summary>
    static private void DoInternal<T>(this IOperationResult<T> result,
      Action<T> onReturn, Action<Exception> onException)
    {
      result.Do(new DelegateOperationAction<T>(onReturn, onException));
    }

    static public IOperationResult<T> Do<T>(this IOperationResult<T> result,
      Action<T> onReturn, Action<Exception> onException)
    {
      // The returned result completes only after the caller's callback has run, so a chained step
      // sees whatever that callback changed.
      AsyncOperationResult<T> nestedResult = new AsyncOperationResult<T>();

      DoInternal<T>(result,
        (T r) =>
          {
            // Null callbacks are skipped, so Do(result, null, null) simply forwards the outcome to
            // the returned result.
            if (onReturn != null) onReturn(r);
            nestedResult.OnReturn(r);
          },
        (Exception e) =>
          {
            // The error is still passed on after the handler runs, so handling it here does not
            // keep it from reaching the chained result.
            if (onException != null) onException(e);
            nestedResult.OnException(e);
          });

      return nestedResult;
    }

    static public IOperationResult<T> Do<T>(this IOperationResult<T> result,
      Action<T> onReturn)
    {
      return Do(result, onReturn, null);
    }

    #endregion Do extension methods

    #region Do with transformation extension methods

    static public IOperationResult<TNewResult> Do<TNewResult, TOriginResult>(
      this IOperationResult<TOriginResult> result,
      Func<TOriginResult, TNewResult> transform, Action<Exception> onError)
    {
      // A null transform is rejected before subscribing, so the failure shows up at the call site
      // rather than inside a later callback.
      if (transform == null) throw new ArgumentNullException();

      AsyncOperationResult<TNewResult> nestedResult = new AsyncOperationResult<TNewResult>();
      
      DoInternal<TOriginResult>(result,
        (TOriginResult r) =>
        {
          // An exception from transform becomes the new result's error; onError is not called for
          // it, since onError only sees errors coming from the source.
          try
          {
            nestedResult.OnReturn(transform(r));
          }
          catch(Exception exc)
          {
            nestedResult.OnException(exc);
          }
        },
        (Exception e) =>
        {
          if (onError != null) onError(e);
          nestedResult.OnException(e);
        });

      return nestedResult;
    }

    static public IOperationResult<TNewResult> Do<TNewResult, TOriginResult>(
      this IOperationResult<TOriginResult> result,
      Func<TOriginResult, TNewResult> transform)
    {
      return Do<TNewResult, TOriginResult>(result, transform, null);
    }

    #endregion Do with transformation extension methods

    #region DoInBackground extension methods

    /// <summary>
    /// Runs action on a thread pool thread and posts either the value or the exception to the
    /// dispatcher, so result completes on the UI side.
    /// </summary>
    static public IOperationResult<TResult> PerformInBackground<TResult>(
      Func<TResult> action)
    {
      AsyncOperationResult<TResult> result = new AsyncOperationResult<TResult>();

      ThreadPool.QueueUserWorkItem((o) =>
        {
          TResult value;
          try
          {
            value = action();

            Deployment.Current.Dispatcher.BeginInvoke(() =>
              {
                result.OnReturn(value);
              });
          }
          catch(Exception exc)
          {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
              {
                result.OnException(exc);
              });
          }
        });

      return result;
    }

    static public IOperationResult<TNewResult> DoInBackground<TNewResult, TOriginResult>(
      this IOperationResult<TOriginResult> result,
      Func<TOriginResult, TNewResult> transform)
    {
      return DoInBackground<TNewResult, TOriginResult>(result, transform, null);
    }

    /// <summary>
    /// The source value arrives through the callback, transform then runs on a pool thread, and
    /// only the completion is marshalled back to the dispatcher.
    /// </summary>
    static public IOperationResult<TNewResult> DoInBackground<TNewResult, TOriginResult>(
      this IOperationResult<TOriginResult> result,
      Func<TOriginResult, TNewResult> transform, Action<Exception> onError)
    {
      if (transform == null) throw new ArgumentNullException();

      AsyncOperationResult<TNewResult> nestedResult = new AsyncOperationResult<TNewResult>();

      DoInternal<TOriginResult>(result,
        (TOriginResult r) =>
        {
          // This catch covers a failure to queue the work item, which is reported synchronously on
          // the thread that delivered the source value.
          try
          {
            ThreadPool.QueueUserWorkItem((o) =>
            {
              try
              {
                TNewResult value = transform(r);
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                  {
                    nestedResult.OnReturn(value);
                  });
              }
              catch(Exception exc)
              {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                  {
                    nestedResult.OnException(exc);
                  });
              }
            });
          }
          catch(Exception exc)
          {
            nestedResult.OnException(exc);
          }
        },
        (Exception e) =>
        {
          // Only source errors reach onError; errors from transform go straight to nestedResult.
          if (onError != null) onError(e);
          nestedResult.OnException(e);
        });

      return nestedResult;
    }

    /// <summary>
    /// Like PerformInBackground, but a failure of QueueUserWorkItem itself is also caught and
    /// reported through res instead of escaping to the caller.
    /// </summary>
    static public IOperationResult<T> InBackground<T>(
      Func<T> action)
    {
      AsyncOperationResult<T> res = new AsyncOperationResult<T>();
      // Now perform the operation asyncronously and return new result
      try
      {
        ThreadPool.QueueUserWorkItem((state) =>
          {
            try
            {
              T value = action();
              Deployment.Current.Dispatcher.BeginInvoke(() => { res.OnReturn(value); });
            }
            catch(Exception exc)
            {
              Deployment.Current.Dispatcher.BeginInvoke(() => { res.OnException(exc); });
            }
          });
      }
      catch (Exception exc)
      {
        res.OnException(exc);
      }

      return res;
    }
    #endregion DoInBackground extension methods

    #region WithDelay extension methods

    static public IOperationResult<T> WithDelay<T>(TimeSpan delay,
      Func<T> action)
    {
      AsyncOperationResult<T> result = new AsyncOperationResult<T>();

      DispatcherTimer timer = new DispatcherTimer();

      timer.Tick += (s, a) =>
        {
          // Stopping first makes the timer one-shot; otherwise Tick would fire again every
          // interval and complete the result repeatedly.
          timer.Stop();

          try
          {
            result.OnReturn(action());
          }
          catch(Exception exc)
          {
            result.OnException(exc);
          }
        };

      // The DispatcherTimer raises Tick on the dispatcher thread, so action runs there once, after
      // roughly delay has elapsed.
      timer.Interval = delay;
      timer.Start();

      return result;
    }
    #endregion WithDelay extension methods

    #region Another helper methods

    /// <summary>
    /// func runs synchronously on the calling thread; the result is already completed, with a value
    /// or an error, when it is returned.
    /// </summary>
    static public IOperationResult<T> AsAsync<T>(Func<T> func)
    {
      AsyncOperationResult<T> result = new AsyncOperationResult<T>();
      try
      {
        result.OnReturn(func());
      }
      catch (Exception exc)
      {
        result.OnException(exc);
      }
      return result;
    }

    /// <summary>
    /// Converts one value to the one which conforms the IOperationResult interface.
    /// </summary>
    static public IOperationResult<T> ReturnAsAsync<T>(T value)
    {
      // No thread or timer is involved; the value is set before the result is handed to any
      // caller.
      AsyncOperationResult<T> result = new AsyncOperationResult<T>();
      result.OnReturn(value);
      return result;
    }

    #endregion Another helper methods

    #region Other extensions

    /// <summary>
    /// Continues the operation, just returns the value of the previous operation.
    /// </summary>
    static public void Continue<T>(
      this IOperationResult<T> operation,
      AsyncOperationResult<T> nextOperation)
    {
      // Forwards both outcomes into an existing AsyncOperationResult instead of creating a new
      // one; the result returned by Do is discarded.
      operation.Do(
        result => nextOperation.OnReturn(result),
        error => nextOperation.OnException(error));
    }

    #endregion Other extensions
  }
}
