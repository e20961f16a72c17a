// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking); not Unity's code. A real HTTP GET
// with .NET's HttpClient, which takes its proxy from http_proxy. The request is answered before
// SendWebRequest returns, so that a game's frames stay repeatable; with no answer, no header.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() { isDone = true; }
    }

    public class UnityWebRequest
    {
        private string url;
        private HttpResponseMessage response;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                response = client.GetAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                Debug.Log("UnityWebRequest: no answer from " + url + ": " + e.Message);
            }
            return new UnityWebRequestAsyncOperation();
        }

        public string GetResponseHeader(string name) =>
            response != null && response.Headers.TryGetValues(name, out var values) ? string.Join(", ", values) : null;
    }
}
