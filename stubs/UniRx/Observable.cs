// Stand-in for UniRx's Observable factories and operators, handing on to System.Reactive with the engine scheduler.
using System;
using System.Collections.Generic;
using RxDisposable = System.Reactive.Disposables.Disposable;
using Rx = System.Reactive.Linq.Observable;
using UnityEngine;

namespace UniRx {
    public static class Observable {
        // One value after dueTime of engine (scaled) time.
        public static IObservable<long> Timer(TimeSpan dueTime) {
            return Rx.Timer(dueTime, EngineScheduler.Instance);
        }

        // The frame number, once per engine frame.
        public static IObservable<long> EveryUpdate() {
            return Rx.Create<long>(observer => {
                long frame = 0;
                return EveryFrame(() => observer.OnNext(frame++));
            });
        }

        // Runs tick once per engine frame until disposed; an exception is reported and ends it.
        static IDisposable EveryFrame(Action tick) {
            bool stopped = false;
            Action handler = null;
            handler = () => {
                if (stopped) return;
                try {
                    tick();
                } catch (Exception e) {
                    stopped = true;
                    EngineLoop.OnUpdate -= handler;
                    EngineLoop.ReportException(e);
                }
            };
            EngineLoop.OnUpdate += handler;
            return RxDisposable.Create(() => {
                stopped = true;
                EngineLoop.OnUpdate -= handler;
            });
        }

        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) {
            return Rx.Create(subscribe);
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) {
            return Rx.Where(source, predicate);
        }

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) {
            return Rx.Select(source, selector);
        }

        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime) {
            return Rx.Throttle(source, dueTime, EngineScheduler.Instance);
        }

        public static IObservable<IList<T>> Buffer<T, TWindowBoundary>(this IObservable<T> source, IObservable<TWindowBoundary> windowBoundaries) {
            return Rx.Buffer(source, windowBoundaries);
        }

        // Polls the value once per engine frame: the current value at once, then each change.
        // Completes when the source is a destroyed engine object.
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector)
            where TSource : class {
            return Rx.Create<TProperty>(observer => {
                UnityEngine.Object unityObject = source as UnityEngine.Object;
                if (source == null || (unityObject is object && unityObject == null)) {
                    observer.OnCompleted();
                    return RxDisposable.Empty;
                }
                EqualityComparer<TProperty> comparer = EqualityComparer<TProperty>.Default;
                TProperty last = propertySelector(source);
                observer.OnNext(last);
                IDisposable frames = null;
                frames = EveryFrame(() => {
                    if (unityObject is object && unityObject == null) {
                        frames.Dispose();
                        observer.OnCompleted();
                        return;
                    }
                    TProperty current = propertySelector(source);
                    if (!comparer.Equals(current, last)) {
                        last = current;
                        observer.OnNext(current);
                    }
                });
                return frames;
            });
        }

        // UniRx's Subscribe. Where System's ObservableExtensions.Subscribe(onNext[, onError]) is also
        // in scope, that one is the better match (no default argument), and both do the same.
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError = null, Action onCompleted = null) {
            return System.ObservableExtensions.Subscribe(source, onNext, onError ?? (e => throw e), onCompleted ?? (() => { }));
        }
    }
}
