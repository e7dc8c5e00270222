// Stand-in for BestHTTP's BestHTTP.HTTPManager: shared HttpClients and delivery of finished requests on the engine frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace BestHTTP {
    public static class HTTPManager {
        static readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();
        static readonly Dictionary<TimeSpan, HttpClient> clients = new Dictionary<TimeSpan, HttpClient>();
        static bool hooked;
        static int pending;

        // Host-facing: requests sent whose callbacks have not run yet (the host may wait for this to reach 0).
        public static int PendingRequests => Volatile.Read(ref pending);

        // One client per connect timeout. The handler keeps the default proxy settings, so http_proxy is honoured.
        internal static HttpClient ClientFor(TimeSpan connectTimeout) {
            lock (clients) {
                if (!clients.TryGetValue(connectTimeout, out HttpClient client)) {
                    SocketsHttpHandler handler = new SocketsHttpHandler();
                    if (connectTimeout > TimeSpan.Zero)
                        handler.ConnectTimeout = connectTimeout;
                    client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                    clients.Add(connectTimeout, client);
                }
                return client;
            }
        }

        internal static void Begin() {
            Interlocked.Increment(ref pending);
            if (!hooked) {
                hooked = true;
                UnityEngine.EngineLoop.OnUpdate += OnUpdate;
            }
        }

        internal static void Deliver(Action callback) {
            finished.Enqueue(callback);
        }

        static void OnUpdate() {
            while (finished.TryDequeue(out Action callback)) {
                Interlocked.Decrement(ref pending);
                callback();
            }
        }
    }
}
