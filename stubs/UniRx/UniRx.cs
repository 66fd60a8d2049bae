// Stand-in for UniRx's web part: ObservableWWW over the WWW stand-in (cold: each Subscribe sends
// the request again; results arrive on the main thread), WWWErrorException, and the few
// Observable/Disposable factories src/UniRx uses, handed to System.Reactive.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public interface ICancelable : IDisposable
    {
        bool IsDisposed { get; }
    }

    public static class Observable
    {
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return System.Reactive.Linq.Observable.Create(subscribe);
        }

        public static Func<IObservable<TResult>> FromAsyncPattern<TResult>(Func<AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end)
        {
            return System.Reactive.Linq.Observable.FromAsyncPattern(begin, end);
        }
    }

    public static class Disposable
    {
        public static IDisposable Create(Action dispose) { return System.Reactive.Disposables.Disposable.Create(dispose); }
    }

    public static class ObservableWWW
    {
        public static IObservable<string> Get(string url, Dictionary<string, string> headers = null, IProgress<float> progress = null)
        {
            // progress is never reported here, while UniRx reports download progress to it.
            return Fetch(url, null, headers);
        }

        public static IObservable<string> Post(string url, byte[] postData, Dictionary<string, string> headers, IProgress<float> progress = null)
        {
            return Fetch(url, postData, headers);
        }

        private static IObservable<string> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            return Observable.Create<string>(observer =>
            {
                bool disposed = false;
                new WWW(url, postData, headers, www =>
                {
                    if (disposed) return;
                    if (www.error != null) observer.OnError(new WWWErrorException(www));
                    else
                    {
                        observer.OnNext(www.text);
                        observer.OnCompleted();
                    }
                });
                return Disposable.Create(() => disposed = true);
            });
        }
    }

    public class WWWErrorException : Exception
    {
        public string RawErrorMessage { get; private set; }
        public bool HasResponse { get; private set; }
        public string Text { get; private set; }
        public int StatusCode { get; private set; }
        public Dictionary<string, string> ResponseHeaders { get; private set; }
        public WWW WWW { get; private set; }

        public WWWErrorException(WWW www)
        {
            WWW = www;
            RawErrorMessage = www.error;
            ResponseHeaders = www.responseHeaders;
            Text = www.text;
            string[] parts = RawErrorMessage.Split(' ');
            int code;
            HasResponse = parts.Length > 0 && int.TryParse(parts[0], out code);
            if (HasResponse) StatusCode = int.Parse(parts[0]);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Text) ? RawErrorMessage : RawErrorMessage + " " + Text;
        }
    }
}
