// Stand-in for Unity's web requests (UnityEngine.Networking): real HTTP with System.Net.Http, finished inside the send call.
// The host may point every request at another server with the environment variable UNITY_WEB_REDIRECT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
        string fileName { get; }
        string contentType { get; }
    }

    public class MultipartFormFileSection : IMultipartFormSection
    {
        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName { get; }
        public string contentType { get; }

        public MultipartFormFileSection(string name, byte[] data, string fileName, string contentType)
        {
            sectionName = name;
            sectionData = data;
            this.fileName = fileName;
            this.contentType = contentType;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private string url;
        private HttpMethod method;
        private List<IMultipartFormSection> sections;

        public int timeout;
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; private set; } = new DownloadHandler();

        public bool isNetworkError
        {
            get { return result == Result.ConnectionError; }
        }

        public bool isHttpError
        {
            get { return result == Result.ProtocolError; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri, method = HttpMethod.Get };
        }

        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            return new UnityWebRequest { url = uri, method = HttpMethod.Post, sections = multipartFormSections };
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Perform();
            return new UnityWebRequestAsyncOperation();
        }

        public AsyncOperation Send()
        {
            Perform();
            return new AsyncOperation();
        }

        public void Dispose()
        {
        }

        private static string Target(string url)
        {
            string redirect = Environment.GetEnvironmentVariable("UNITY_WEB_REDIRECT");
            if (string.IsNullOrEmpty(redirect))
                return url;
            Uri u = new Uri(url);
            return new Uri(redirect).GetLeftPart(UriPartial.Authority) + u.PathAndQuery;
        }

        private void Perform()
        {
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource())
                using (HttpRequestMessage request = new HttpRequestMessage(method, Target(url)))
                {
                    if (timeout > 0)
                        cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                    if (sections != null)
                    {
                        MultipartFormDataContent form = new MultipartFormDataContent();
                        foreach (IMultipartFormSection s in sections)
                        {
                            ByteArrayContent part = new ByteArrayContent(s.sectionData);
                            if (s.contentType != null)
                                part.Headers.ContentType = MediaTypeHeaderValue.Parse(s.contentType);
                            if (s.fileName != null)
                                form.Add(part, s.sectionName, s.fileName);
                            else
                                form.Add(part, s.sectionName);
                        }
                        request.Content = form;
                    }
                    using (HttpResponseMessage response = client.Send(request, cts.Token))
                    {
                        MemoryStream body = new MemoryStream();
                        response.Content.ReadAsStream(cts.Token).CopyTo(body);
                        downloadHandler.data = body.ToArray();
                        int code = (int)response.StatusCode;
                        if (code >= 400)
                        {
                            result = Result.ProtocolError;
                            error = "HTTP/" + response.Version.ToString(2) + " " + code + " " + response.ReasonPhrase;
                        }
                        else
                        {
                            result = Result.Success;
                            error = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }
    }
}
