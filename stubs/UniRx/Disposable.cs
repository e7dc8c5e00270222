// Stand-in for UniRx's Disposable helper, handing on to System.Reactive.Disposables.
using System;

namespace UniRx {
    public static class Disposable {
        public static IDisposable Create(Action dispose) {
            return System.Reactive.Disposables.Disposable.Create(dispose);
        }
    }
}
