// Stand-in for the Unity engine: UnityEngine.Networking web requests over real HTTP. The answer is handed
// over to the main thread; the request's operation is done in the frame after it came in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        // cookies are the caller's business (Cookie / Set-Cookie headers), as in Unity
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseCookies = false });

        private readonly List<KeyValuePair<string, string>> requestHeaders = new List<KeyValuePair<string, string>>();
        private Dictionary<string, string> responseHeaders;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }

        public string method { get; set; }

        public UploadHandler uploadHandler { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public long responseCode { get; private set; }

        public string error { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError
        {
            get { return responseCode >= 400; }
        }

        public bool isDone { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            requestHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public string GetResponseHeader(string name)
        {
            string value;
            return responseHeaders != null && responseHeaders.TryGetValue(name, out value) ? value : null;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            return responseHeaders;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation(this);
            HttpRequestMessage message = CreateMessage();
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await Client.SendAsync(message))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync();
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var header in response.Headers)
                        {
                            headers[header.Key] = string.Join(", ", header.Value);
                        }
                        foreach (var header in response.Content.Headers)
                        {
                            headers[header.Key] = string.Join(", ", header.Value);
                        }
                        string statusLine = string.Format("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.ReasonPhrase);
                        Engine.Post(() => Answered(operation, (int)response.StatusCode, statusLine, headers, body));
                    }
                }
                catch (Exception e)
                {
                    Engine.Post(() => Failed(operation, e));
                }
                finally
                {
                    message.Dispose();
                }
            });
            return operation;
        }

        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        // the upload's bytes as the content; Content-Type set with SetRequestHeader goes on the content
        private HttpRequestMessage CreateMessage()
        {
            var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
            }
            foreach (var header in requestHeaders)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    if (message.Content != null)
                    {
                        message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                    }
                }
                else if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private void Answered(AsyncOperation operation, int status, string statusLine, Dictionary<string, string> headers, byte[] body)
        {
            responseCode = status;
            responseHeaders = headers;
            if (status >= 400)
            {
                error = statusLine;
            }
            if (downloadHandler != null)
            {
                downloadHandler.Receive(body);
            }
            isDone = true;
            operation.isDone = true;
        }

        private void Failed(AsyncOperation operation, Exception e)
        {
            isNetworkError = true;
            error = e.InnerException != null ? e.InnerException.Message : e.Message;
            isDone = true;
            operation.isDone = true;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest)
        {
            this.webRequest = webRequest;
        }

        public UnityWebRequest webRequest { get; private set; }
    }

    public static class UnityWebRequestTexture
    {
        // a GET request whose download handler makes a Texture2D
        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture(!nonReadable) };
        }
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; private set; }

        public string text
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }

        internal virtual void Receive(byte[] body)
        {
            data = body;
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D m_Texture;

        public DownloadHandlerTexture(bool readable)
        {
        }

        // of the downloaded bytes' size
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null && data != null)
                {
                    m_Texture = Texture2D.FromImage(data);
                }
                return m_Texture;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            return ((DownloadHandlerTexture)www.downloadHandler).texture;
        }
    }
}
