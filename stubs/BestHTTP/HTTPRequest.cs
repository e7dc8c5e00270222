// Stand-in for BestHTTP's BestHTTP.HTTPRequest: a real HTTP request over System.Net.Http.HttpClient; the callback runs on the engine frame loop.
// Each request and its answer are logged (as BestHTTP's verbose logger would).
// Stand-in setting: with BESTHTTP_HTTPS_AS_HTTP=1 an https URL is sent as plain http, so http_proxy carries it (the chat webhook to stubs/Server).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP {
    /// <summary>
    /// This stub has only Post, unlike BestHTTP, whose HTTPMethods also has Get, Head, Put, Delete
    /// and other verbs.
    /// </summary>
    public enum HTTPMethods { Post }

    public enum HTTPRequestStates { Initial, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest {
        public HTTPRequestStates State { get; private set; } = HTTPRequestStates.Initial;
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        // When set, sent as the body instead of the form fields.
        public byte[] RawData { get; set; }

        readonly Uri uri;
        readonly OnRequestFinishedDelegate callback;
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The method argument is ignored, because BuildMessage always sends POST; BestHTTP instead
        /// sends the request with the method given here.
        /// </summary>
        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback = null) {
            this.uri = uri;
            this.callback = callback;
        }

        // Form field, sent as an application/x-www-form-urlencoded body.
        public void AddField(string name, string value) {
            fields.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddHeader(string name, string value) {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public HTTPRequest Send() {
            UnityEngine.Debug.Log("[BestHTTP] POST " + uri + " " + (RawData != null ? System.Text.Encoding.UTF8.GetString(RawData) : string.Join("&", fields)));
            State = HTTPRequestStates.Processing;
            HTTPManager.Begin();
            Task.Run(Run);
            return this;
        }

        async Task Run() {
            HTTPRequestStates state;
            HTTPResponse response = null;
            Exception error = null;
            using (CancellationTokenSource cts = new CancellationTokenSource(Timeout)) {
                try {
                    using (HttpRequestMessage message = BuildMessage())
                    using (HttpResponseMessage reply = await HTTPManager.ClientFor(ConnectTimeout).SendAsync(message, cts.Token)) {
                        byte[] data = await reply.Content.ReadAsByteArrayAsync(cts.Token);
                        response = new HTTPResponse((int)reply.StatusCode, data);
                    }
                    state = HTTPRequestStates.Finished;
                } catch (OperationCanceledException ex) when (cts.IsCancellationRequested) {
                    state = HTTPRequestStates.TimedOut;
                    error = ex;
                } catch (Exception ex) {
                    state = IsConnectTimeout(ex) ? HTTPRequestStates.ConnectionTimedOut : HTTPRequestStates.Error;
                    error = ex;
                }
            }
            HTTPManager.Deliver(() => Finish(state, response, error));
        }

        HttpRequestMessage BuildMessage() {
            bool plain = uri.Scheme == "https" && Environment.GetEnvironmentVariable("BESTHTTP_HTTPS_AS_HTTP") == "1";
            HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, plain ? new UriBuilder(uri) { Scheme = "http", Port = -1 }.Uri : uri);
            HttpContent content = RawData != null
                ? (HttpContent)new ByteArrayContent(RawData)
                : new FormUrlEncodedContent(fields);
            foreach (KeyValuePair<string, string> h in headers) {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                else if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            message.Content = content;
            return message;
        }

        static bool IsConnectTimeout(Exception ex) {
            for (Exception e = ex; e != null; e = e.InnerException) {
                if (e is TimeoutException)
                    return true;
            }
            return false;
        }

        // Runs on the engine frame loop.
        void Finish(HTTPRequestStates state, HTTPResponse response, Exception error) {
            UnityEngine.Debug.Log("[BestHTTP] " + state + " " + uri + (response != null ? " " + response.StatusCode + " " + response.DataAsText : " " + error?.Message));
            State = state;
            Response = response;
            Exception = error;
            if (callback != null) {
                try {
                    callback(this, response);
                } catch (Exception ex) {
                    UnityEngine.Debug.LogError(ex);
                }
            }
        }
    }
}
