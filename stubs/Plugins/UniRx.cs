// Stand-in for UniRx (reactive streams for Unity): the operators the game's scripts call, with
// EveryUpdate driven by the engine stand-in's played frames.
using System;
using UnityEngine;

namespace UniRx
{
    public interface IObservable<T>
    {
        IDisposable Subscribe(IObserver<T> observer);
    }

    public static class Observable
    {
        class AnonymousObservable<T> : IObservable<T>
        {
            readonly Func<IObserver<T>, IDisposable> subscribe;

            public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
            {
                this.subscribe = subscribe;
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                return subscribe(observer);
            }
        }

        class AnonymousObserver<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            readonly Action<Exception> onError;
            readonly Action onCompleted;

            public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            {
                this.onNext = onNext;
                this.onError = onError;
                this.onCompleted = onCompleted;
            }

            public void OnNext(T value)
            {
                onNext(value);
            }

            public void OnError(Exception error)
            {
                onError(error);
            }

            public void OnCompleted()
            {
                onCompleted();
            }
        }

        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        /// <summary>
        /// One value, the frame's number, each played frame.
        /// </summary>
        public static IObservable<long> EveryUpdate()
        {
            return Create<long>(observer =>
            {
                bool disposed = false;
                long frame = 0;
                EngineHost.frameHooks.Add(deltaTime =>
                {
                    if (!disposed)
                        observer.OnNext(frame++);
                    return !disposed;
                });
                return new Disposable(() => disposed = true);
            });
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(
                value =>
                {
                    // A throwing predicate throws to the caller here; UniRx passes the exception
                    // to OnError and ends the subscription.
                    if (predicate(value))
                        observer.OnNext(value);
                },
                observer.OnError,
                observer.OnCompleted)));
        }

        /// <summary>
        /// Take(0) only disposes and never completes, and a negative count drops every value; UniRx
        /// completes at once for zero and throws ArgumentOutOfRangeException for a negative count.
        /// </summary>
        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return Create<T>(observer =>
            {
                int left = count;
                IDisposable subscription = null;
                subscription = source.Subscribe(new AnonymousObserver<T>(
                    value =>
                    {
                        if (left <= 0)
                            return;
                        observer.OnNext(value);
                        if (--left == 0)
                        {
                            observer.OnCompleted();
                            if (subscription != null)
                                subscription.Dispose();
                        }
                    },
                    observer.OnError,
                    observer.OnCompleted));
                if (left == 0)
                    subscription.Dispose();
                return subscription;
            });
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            return source.Subscribe(value => { });
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, error => { throw error; }, () => { }));
        }
    }

    public class Disposable : IDisposable
    {
        public static readonly IDisposable Empty = new Disposable(() => { });

        readonly Action dispose;

        internal Disposable(Action dispose)
        {
            this.dispose = dispose;
        }

        /// <summary>
        /// Runs the action on each call; UniRx's Disposable.Create runs it only on the first.
        /// </summary>
        public void Dispose()
        {
            dispose();
        }
    }
}
