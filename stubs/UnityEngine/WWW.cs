// Stand-in for Unity's UnityEngine.WWW (a GET over HttpClient, awaited by a coroutine).
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
    public class WWW : IEnumerator, IDisposable {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        public WWW(string url) {
            request = Fetch(url);
        }

        static async Task<string> Fetch(string url) {
            using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false)) {
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) throw new HttpRequestException(((int)response.StatusCode) + " " + response.ReasonPhrase);
                return body;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }

        public string error {
            get {
                if (!request.IsCompleted || !request.IsFaulted) return null;
                Exception e = request.Exception.InnerException ?? request.Exception;
                return e.Message;
            }
        }

        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }

        // As a yield instruction: waits (one frame at a time) until the download is over.
        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return !isDone; }
        void IEnumerator.Reset() { }

        /// <summary>
        /// Does nothing here, so the request runs on; Unity's Dispose aborts the download.
        /// </summary>
        public void Dispose() { }
    }
}
