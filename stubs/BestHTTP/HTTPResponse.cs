// Stand-in for BestHTTP's BestHTTP.HTTPResponse: status code and body of a finished request.
using System.Text;

namespace BestHTTP {
    public class HTTPResponse {
        public int StatusCode { get; }
        public byte[] Data { get; }
        public bool IsSuccess => (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304;
        public string DataAsText => Data == null ? null : Encoding.UTF8.GetString(Data);

        internal HTTPResponse(int statusCode, byte[] data) {
            StatusCode = statusCode;
            Data = data;
        }
    }
}
