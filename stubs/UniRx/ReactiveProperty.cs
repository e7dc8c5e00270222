// Stand-in for UniRx's ReactiveProperty<T>: a value that tells its subscribers its current value and each change.
using System;
using System.Collections.Generic;

namespace UniRx {
    public class ReactiveProperty<T> : IObservable<T> {
        readonly System.Reactive.Subjects.Subject<T> changes = new System.Reactive.Subjects.Subject<T>();
        T value;

        public ReactiveProperty() {
        }

        public T Value {
            get { return value; }
            set {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                changes.OnNext(value);
            }
        }

        // Notifies even when the value is unchanged.
        public void SetValueAndForceNotify(T value) {
            this.value = value;
            changes.OnNext(value);
        }

        // The current value at once, then every change.
        public IDisposable Subscribe(IObserver<T> observer) {
            observer.OnNext(value);
            return changes.Subscribe(observer);
        }
    }
}
