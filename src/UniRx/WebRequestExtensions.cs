#if !UNITY_METRO
using System;
using System.Net;
using System.IO;
using System.Threading;
using UniRx;

namespace UniRx
{
  public static class WebRequestExtensions
  {
    static IObservable<TResult> AbortableDeferredAsyncRequest<TResult>(
        Func<AsyncCallback, object, IAsyncResult> begin,
        Func<IAsyncResult, TResult> end,
        WebRequest request)
    {
      return Observable.Create<TResult>(observer =>
      {
        int isCompleted = -1;

        var subscription = Observable.FromAsyncPattern<TResult>(
            begin,
            ar =>
            {
              try
              {
                Interlocked.Increment(ref isCompleted); // lock with Dispose
                return end(ar);
              }
              catch (WebException ex)
              {
                if (ex.Status == WebExceptionStatus.RequestCanceled)
                {
                  return default(TResult); // cancel, no publish
                }
                else
                {
                  throw;
                }
              }
            })()
            .Subscribe(observer);

        var cancel = Disposable.Create(() =>
        {
          if (Interlocked.Increment(ref isCompleted) == 0)
          {
            subscription.Dispose();
            request.Abort();
          }
        });

        return cancel;
       });
    }

    public static IObservable<WebResponse> GetResponseAsObservable(this WebRequest request)
    {
      return AbortableDeferredAsyncRequest(
          request.BeginGetResponse,
          request.EndGetResponse,
          request);
    }

    public static IObservable<Stream> GetRequestStreamAsObservable(this WebRequest request)
    {
      return AbortableDeferredAsyncRequest(
          request.BeginGetRequestStream,
          request.EndGetRequestStream,
          request);
    }
  }
}
#endif
