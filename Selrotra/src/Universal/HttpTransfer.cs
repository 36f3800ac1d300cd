using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Selrotra.Universal
{
    /// <summary>
    /// One HTTP request as Wifi and RestApi make them. An HTTP error status comes back as the
    /// answer; no answer at all (host unreachable, timeout) throws System.Net.WebException, which
    /// the pages report as a Wi-Fi error.
    /// </summary>
    static class HttpTransfer
    {
        public class Answer
        {
            public int Status;
            public byte[] Body;

            public string Text
            {
                get { return Encoding.UTF8.GetString(Body); }
            }
        }

        public static Task<Answer> SendAsync(string method, string url, byte[] body, string contentType, string authorization, int timeoutMs)
        {
            return Task.Run(() => Send(method, url, body, contentType, authorization, timeoutMs));
        }

        /// <summary>
        /// Blocking, so that the timeout holds on every platform (HttpWebRequest ignores it in
        /// asynchronous calls on .NET Framework).
        /// </summary>
        public static Answer Send(string method, string url, byte[] body, string contentType, string authorization, int timeoutMs)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = timeoutMs;
            request.ReadWriteTimeout = timeoutMs;
            if (authorization != null)
                request.Headers[HttpRequestHeader.Authorization] = authorization;
            if (body != null)
            {
                request.ContentType = contentType;
                request.ContentLength = body.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(body, 0, body.Length);
                }
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                response = errorResponse;
            }
            using (response)
            using (var data = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(data);
                return new Answer { Status = (int)response.StatusCode, Body = data.ToArray() };
            }
        }
    }
}
