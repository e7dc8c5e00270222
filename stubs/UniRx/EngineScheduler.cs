// Stand-in for UniRx's main-thread scheduler: a System.Reactive IScheduler on the engine's frame clock.
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using UnityEngine;

namespace UniRx {
    // Its clock is the engine's scaled time (Time.time); due work runs on EngineLoop.OnUpdate,
    // in due order. Nothing ever runs on another thread or waits in real time.
    internal sealed class EngineScheduler : IScheduler {
        public static readonly EngineScheduler Instance = new EngineScheduler();

        static readonly DateTimeOffset Epoch = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
        const double Epsilon = 1e-4;

        sealed class Item {
            public double due;
            public long order;
            public Action run;
            public bool cancelled;
        }

        readonly List<Item> queue = new List<Item>();
        long nextOrder;
        bool hooked;

        EngineScheduler() {
        }

        static double Clock {
            get { return Time.time; }
        }

        public DateTimeOffset Now {
            get { return Epoch + TimeSpan.FromSeconds(Clock); }
        }

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action) {
            return Enqueue(Clock, state, action);
        }

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) {
            double delay = Math.Max(0.0, dueTime.TotalSeconds);
            return Enqueue(Clock + delay, state, action);
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action) {
            return Enqueue((dueTime - Epoch).TotalSeconds, state, action);
        }

        IDisposable Enqueue<TState>(double due, TState state, Func<IScheduler, TState, IDisposable> action) {
            if (!hooked) {
                hooked = true;
                EngineLoop.OnUpdate += RunDue;
            }
            SingleAssignmentDisposable inner = new SingleAssignmentDisposable();
            Item item = new Item { due = due, order = nextOrder++ };
            item.run = () => {
                if (!inner.IsDisposed) inner.Disposable = action(this, state);
            };
            queue.Add(item);
            return new CompositeDisposable(inner, Disposable.Create(() => item.cancelled = true));
        }

        // EngineLoop.Reset: a fresh start of the player has no timers pending.
        internal void Clear() {
            queue.Clear();
        }

        // Runs the work that is due now; work queued while running waits for the next frame.
        void RunDue() {
            double now = Clock + Epsilon;
            List<Item> due = null;
            for (int i = 0; i < queue.Count; i++) {
                Item it = queue[i];
                if (it.cancelled || it.due <= now) {
                    if (due == null) due = new List<Item>();
                    due.Add(it);
                }
            }
            if (due == null) return;
            foreach (Item it in due) queue.Remove(it);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Item it in due) {
                if (it.cancelled) continue;
                try {
                    it.run();
                } catch (Exception e) {
                    EngineLoop.ReportException(e);
                }
            }
        }
    }
}
