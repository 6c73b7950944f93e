// Stand-in for Unity's UnityEngine.WWW: real HTTP through HttpClient (headless; not the real engine).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly object gate = new object();
        bool done;
        string failure;
        byte[] content = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            Start(() => new HttpRequestMessage(HttpMethod.Get, Route(url)));
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Start(() => new HttpRequestMessage(HttpMethod.Post, Route(url)) { Content = new FormUrlEncodedContent(form.fields) });
        }

        static Uri Route(string url)
        {
            UriBuilder routed = new UriBuilder(url);
            UriBuilder server = new UriBuilder("http://" + Host.ServerAddress);
            routed.Host = server.Host;
            if (Host.ServerAddress.Contains(":"))
            {
                routed.Scheme = server.Scheme;
                routed.Port = server.Port;
            }
            return routed.Uri;
        }

        public string url { get; private set; }

        public bool isDone
        {
            get
            {
                lock (gate)
                {
                    return done;
                }
            }
        }

        public string error
        {
            get
            {
                lock (gate)
                {
                    return failure;
                }
            }
        }

        public byte[] bytes
        {
            get
            {
                lock (gate)
                {
                    return content;
                }
            }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D result = new Texture2D(2, 2);
                result.LoadImage(bytes);
                return result;
            }
        }

        public void Dispose()
        {
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        void Start(Func<HttpRequestMessage> makeRequest)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpRequestMessage request = makeRequest())
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync();
                        Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                }
                catch (Exception e)
                {
                    Finish(new byte[0], e.Message);
                }
            });
        }

        void Finish(byte[] body, string problem)
        {
            lock (gate)
            {
                content = body;
                failure = problem;
                done = true;
            }
        }
    }
}
