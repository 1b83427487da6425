namespace ValroVo.App.ViewModels.MovieNote
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Text;

    /// <summary>
    /// A class to handle the logical transport layer of calls to the HAPI interface.
    /// </summary>
    public class MediaHubTransport
    {
        /// <summary>
        /// Delegate used to check whether we should trust the certificate from the media hub.
        /// </summary>
        private static System.Net.Security.RemoteCertificateValidationCallback certificateValidationCallback;

        /// <summary>
        /// Send a get request and return the response.
        /// </summary>
        /// <param name="url">URL to call.</param>
        /// <param name="parameters">Dictionary of name value pairs to use as get string parameters.</param>
        /// <returns>The response from the server.</returns>
        public virtual string SendGetRequest(string url, IDictionary<string, string> parameters)
        {
            return GetResponse(CreateRequest(url, parameters));
        }

        /// <summary>
        /// Send a put request and return the response.
        /// </summary>
        /// <param name="url">URL to call.</param>
        /// <param name="putData">Form-encoded data to write in the body of the request.</param>
        /// <param name="parameters">Dictionary of name value pairs to use as headers.</param>
        /// <returns>The response from the server.</returns>
        public virtual string SendPutRequest(string url, string putData, IDictionary<string, string> parameters)
        {
            WebRequest request = CreateRequest(url, parameters);
            request.Method = "PUT";
            var encoding = new UTF8Encoding();

            // A null putData throws here before any request is sent.
            var encodedData = encoding.GetBytes(putData);

            // The length is set from the encoded bytes so it matches the body exactly; a count of
            // characters would be wrong for non-ASCII text.
            request.ContentLength = encodedData.Length;
            request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
            using (Stream dataStream = request.GetRequestStream()) {
                dataStream.Write(encodedData, 0, encodedData.Length);
            } 

            return GetResponse(request);
        }

        /// <summary>
        /// Create a web request.
        /// </summary>
        /// <param name="url">URL to call.</param>
        /// <param name="parameters">Dictionary of name value pairs to use as headers.</param>
        /// <returns>
        /// A new web request.
        /// </returns>
        private static WebRequest CreateRequest(string url, IDictionary<string, string> parameters)
        {
            // Replaces the process-wide callback on every request, so it also applies to every
            // other HTTPS call in the app; only certificates with no policy errors pass.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };


            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // Sends the logged-on Windows user's credentials when the server asks for them.
            request.Credentials = CredentialCache.DefaultCredentials;

            // Each pair becomes a request header, not a query string; a null dictionary throws
            // here.
            foreach (var param in parameters)
            {
                request.Headers[param.Key] = param.Value;
            }

            return request;
        }

        /// <summary>
        /// Get a response from a web service.
        /// </summary>
        /// <param name="request">Web request to send.</param>
        /// <returns>The response from the server.</returns>
        private static string GetResponse(WebRequest request)
        {
            // Non-success HTTP status codes throw a WebException here; the response object itself
            // is never disposed.
            WebResponse response = request.GetResponse();
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
