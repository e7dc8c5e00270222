// Stand-in for UniRx's AddTo: the subscription is disposed when the component's GameObject is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx {
    public static class DisposableExtensions {
        /// <summary>
        /// UniRx disposes at once for a null or destroyed component; this stub makes no such check.
        /// </summary>
        public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable {
            GameObject go = gameObjectComponent.gameObject;
            DestroyTrigger trigger = go.GetComponent<DestroyTrigger>();
            if (trigger == null) trigger = go.AddComponent<DestroyTrigger>();
            trigger.disposables.Add(disposable);
            return disposable;
        }

        sealed class DestroyTrigger : MonoBehaviour {
            internal readonly List<IDisposable> disposables = new List<IDisposable>();

            void OnDestroy() {
                foreach (IDisposable d in disposables) d.Dispose();
                disposables.Clear();
            }
        }
    }
}
