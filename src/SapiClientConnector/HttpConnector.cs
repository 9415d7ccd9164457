/*
 * Performs every HTTP exchange with the server using HttpWebRequest. Each public method builds a
 * request from the stored base URL and a route, sends JSON written with the shared serializer, and
 * returns the body as text, as a deserialized object or as a raw stream. All requests share one
 * cookie container, so cookies set by one response go out with later requests, and the typed Get
 * can carry an ETag between calls for conditional polling. SetUrl must be called before any
 * request. Error replies go through GetExceptionText, which turns a JSON error with a name into a
 * ValidationException and turns anything else into a generic InvalidOperationException message.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.Logging;
using Newtonsoft.Json;

namespace Norvivia.C4.SapiClientConnector
{
    internal class HttpConnector : IHttpConnector
    {
        /// <summary>
        /// When true, requests ask for gzip or deflate, and the response is decompressed before it
        /// is read; it is checked in each CreateRequest, so changing it affects only later
        /// requests.
        /// </summary>
        public bool UseCompression { get; set; } = true;
        private readonly Logger _log = Log.CreateLogger("HttpConnector");
        /// <summary>
        /// Holds the ETag from the last typed Get made with sendEtag, with its quotes removed. It
        /// is sent back as If-None-Match on the next such call, so every route that uses sendEtag
        /// shares it.
        /// </summary>
        private string _etag;
        private Uri _serverUrl;
        /// <summary>
        /// One container lasts for the connector's lifetime and is attached to every request, so
        /// cookies the server sets persist across calls.
        /// </summary>
        private readonly CookieContainer _cookieContainer = new CookieContainer();
        /// <summary>
        /// Built from SapiConnector's settings; it writes all request bodies and reads the typed
        /// Get, keepalive and error responses.
        /// </summary>
        private readonly JsonSerializer _serializer = JsonSerializer.Create(SapiConnector.JsonSerializerSettings);

        public void SetUrl(Uri serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// Reports connectivity through connectionResult instead of throwing in the common cases. A
        /// connect or send failure gives ServerIsNotRunning, HTTP 404 gives OldServer, 500 gives
        /// Exception and 403 gives Forbidden, and each of these returns null. Other HTTP statuses
        /// throw, and a failure with no HTTP response gives Exception. Credentials, when given, are
        /// attached to this request only.
        /// </summary>
        public string Get(string route, out ConnectionResult connectionResult, NetworkCredential credentials = null)
        {
            var request = CreateRequest(route, "GET");

            if (credentials != null)
            {
                request.PreAuthenticate = true;
                request.Credentials = credentials;
            }

            ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertificates;
            try
            {
                var httpResponse = request.GetResponse();
                using (var stream = httpResponse.GetResponseStream())
                {
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    connectionResult = ConnectionResult.Success;
                    return reader.ReadToEnd();
                }
            }
            catch (WebException exception)
            {
                _log.Fatal("HttpException", exception);
                if (exception.Status == WebExceptionStatus.ConnectFailure || exception.Status == WebExceptionStatus.SendFailure)
                {
                    connectionResult = ConnectionResult.ServerIsNotRunning;
                    return null;
                }

                // Any other status that has a response, such as 400, goes to GetExceptionText,
                // which may throw ValidationException itself; otherwise the generic text is thrown
                // as InvalidOperationException.
                if (exception.Response is HttpWebResponse httpWebResponse)
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.NotFound)
                    {
                        connectionResult = ConnectionResult.OldServer;
                        httpWebResponse.Close();
                        return null;
                    }

                    if (httpWebResponse.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        connectionResult = ConnectionResult.Exception;
                        httpWebResponse.Close();
                        return null;
                    }

                    if (httpWebResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        connectionResult =  ConnectionResult.Forbidden;
                        httpWebResponse.Close();
                        return null;
                    }

                    var exceptionText = GetExceptionText(exception);
                    _log.Trace("Exception: " + exceptionText);
                    throw new InvalidOperationException(exceptionText);
                }

                _log.Trace($"WebException: {exception}");
                connectionResult = ConnectionResult.Exception;
                return null;
            }
        }

        /// <summary>
        /// Deserializes the JSON body straight from the stream into T. With sendEtag, the stored
        /// ETag is sent as If-None-Match and the response's ETag replaces it. A 304 reply arrives
        /// as a WebException and yields default(T), so a caller polling a list gets null when
        /// nothing has changed.
        /// </summary>
        public T Get<T>(string route, bool sendEtag = false)
        {
            var request = CreateRequest(route, "GET");
            ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertificates;

            if (sendEtag)
                request.Headers.Add("If-None-Match", _etag);
            try
            {
                var httpResponse = request.GetResponse();

                if (sendEtag)
                {
                    var etags = httpResponse.Headers.GetValues("ETag");
                    // GetValues returns null when the header is absent, which leaves _etag null;
                    // only the first value is kept.
                    _etag = etags?[0].Trim('"');
                }

                using (var stream = httpResponse.GetResponseStream())
                {
                    using (var sr = new StreamReader(stream, Encoding.UTF8))
                    using (var reader = new JsonTextReader(sr))
                    {
                        return _serializer.Deserialize<T>(reader);
                    }
                }
            }
            catch (WebException webException)
            {
                // No HTTP response means a transport failure such as a failed connection, so the
                // original WebException is rethrown and callers can inspect its Status.
                if (webException.Response == null)
                { 
                    _log.Trace($"WebException: {webException}");
                    throw;
                }

                var httpResponse = (HttpWebResponse) webException.Response;
                if (httpResponse.StatusCode == HttpStatusCode.NotModified)
                {
                    var etags = httpResponse.Headers.GetValues("ETag");
                    _etag = etags?[0].Trim('"');
                    httpResponse.Close();
                    return default(T);
                }

                _log.Fatal("HttpException", webException);
                // A 401 becomes UnauthorizedAccessException, which callers can catch by type to
                // log in again; other statuses go through GetExceptionText.
                if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException(webException.Message, webException);

                var exceptionText = GetExceptionText(webException);
                _log.Trace("Exception: " + exceptionText);
                throw new InvalidOperationException(exceptionText);
            }
        }

        /// <summary>
        /// Has no try block, so any WebException reaches the caller unchanged; the body is read as
        /// a single JSON string.
        /// </summary>
        public string KeepSapiSessionAlive()
        {
            var request = CreateRequest("/c4/sapi/auth/keepalive", "GET");
            ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertificates;
            var httpResponse = request.GetResponse();

            using (var stream = httpResponse.GetResponseStream())
            {
                using (var sr = new StreamReader(stream, Encoding.UTF8))
                using (var reader = new JsonTextReader(sr))
                {
                    return _serializer.Deserialize<string>(reader);
                }
            }
        }

        /// <summary>
        /// Returns the live response stream without reading it; the caller owns that stream and
        /// should dispose it.
        /// </summary>
        public Stream GetStream(string route)
        {
            var request = CreateRequest(route, "GET");

            try
            {
                var httpResponse = request.GetResponse();
                return httpResponse.GetResponseStream();
            }
            catch (WebException exception)
            {
                _log.Fatal("HttpException", exception);
                // Transport failures and non-protocol errors are rethrown unchanged; only an HTTP
                // error status is translated.
                if (exception.Response == null || exception.Status != WebExceptionStatus.ProtocolError)
                {
                    _log.Trace($"WebException: {exception}");
                    throw;
                }

                var exceptionText = GetExceptionText(exception);
                _log.Trace("Exception: " + exceptionText);
                throw new InvalidOperationException(exceptionText);
            }
        }

        /// <summary>
        /// The body is written before the try block, so a failure while opening or writing the
        /// request stream propagates as a raw WebException, while failures after sending become
        /// InvalidOperationException. Returns the response text unparsed, for the caller to
        /// deserialize.
        /// </summary>
        public string Post(string route, object data)
        {
            var request = CreateRequest(route, "POST");
            request.ContentType = "application/json";

            using (var stream = request.GetRequestStream())
            {
                using (var sw = new StreamWriter(stream))
                using (var writer = new JsonTextWriter(sw))
                {
                    // data is serialized as JSON, so a plain string, even an empty one, is sent as
                    // a quoted JSON string.
                    _serializer.Serialize(writer, data);
                    writer.Flush();
                }
            }

            try
            {
                var httpResponse = request.GetResponse();

                using (var stream = httpResponse.GetResponseStream())
                {
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    return reader.ReadToEnd();
                }
            }
            catch (WebException exception)
            {
                _log.Fatal("HttpException", exception);
                var exceptionText = GetExceptionText(exception);
                _log.Trace("Exception: " + exceptionText);
                throw new InvalidOperationException(exceptionText);
            }
        }

        /// <summary>
        /// Follows the same flow as Post, but the response text is parsed with JsonConvert rather
        /// than the configured _serializer, so settings held only in that serializer do not apply
        /// to the result.
        /// </summary>
        public T Post<T>(string route, object data)
        {
            var request = CreateRequest(route, "POST");
            request.ContentType = "application/json";

            using (var stream = request.GetRequestStream())
            {
                using (var sw = new StreamWriter(stream))
                using (var writer = new JsonTextWriter(sw))
                {
                    _serializer.Serialize(writer, data);
                    writer.Flush();
                }
            }

            try
            {
                var httpResponse = request.GetResponse();

                using (var stream = httpResponse.GetResponseStream())
                {
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
                }
            }
            catch (WebException exception)
            {
                _log.Fatal("HttpException", exception);
                var exceptionText = GetExceptionText(exception);
                _log.Trace("Exception: " + exceptionText);
                throw new InvalidOperationException(exceptionText);
            }
        }

        /// <summary>
        /// Uses the same request and error flow as Post with the PUT method; callers that ignore
        /// the returned text learn of a failure only through an exception.
        /// </summary>
        public string Put(string route, object data)
        {
            var request = CreateRequest(route, "PUT");
            request.ContentType = "application/json";

            using (var stream = request.GetRequestStream())
            {
                using (var sw = new StreamWriter(stream))
                using (var writer = new JsonTextWriter(sw))
                {
                    _serializer.Serialize(writer, data);
                    writer.Flush();
                }
            }

            try
            {
                var httpResponse = request.GetResponse();

                using (var stream = httpResponse.GetResponseStream())
                {
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    return reader.ReadToEnd();
                }
            }
            catch (WebException exception)
            {
                _log.Fatal("HttpException", exception);
                var exceptionText = GetExceptionText(exception);
                _log.Trace("Exception: " + exceptionText);
                throw new InvalidOperationException(exceptionText);
            }
        }

        /// <summary>
        /// Sends no body; error translation matches Post.
        /// </summary>
        public string Delete(string route)
        {
            var request = CreateRequest(route, "DELETE");

            try
            {
                var httpResponse = request.GetResponse();

                using (var stream = httpResponse.GetResponseStream())
                {
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    return reader.ReadToEnd();
                }
            }
            catch (WebException exception)
            {
                _log.Fatal("HttpException", exception);
                var exceptionText = GetExceptionText(exception);
                _log.Trace("Exception: " + exceptionText);
                throw new InvalidOperationException(exceptionText);
            }
        }

        /// <summary>
        /// Accepts the server's certificate whatever its policy errors.
        /// </summary>
        private static bool AcceptAllCertificates(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return true;
        }

        /// <summary>
        /// Either throws ValidationException for a named server error or returns a fixed generic
        /// message; the server's text is never returned. A failure with no response, such as an
        /// unreachable server, is rethrown unchanged.
        /// </summary>
        private string GetExceptionText(WebException exception)
        {
            // CheckForValidationException consumes the error body here, so it cannot be read again
            // afterwards.
            var webResponse = exception.Response;
            if (webResponse == null)
                ExceptionDispatchInfo.Capture(exception).Throw();
            using (var stream = webResponse.GetResponseStream())
            {
                var reader = new StreamReader(stream, Encoding.UTF8);
                CheckForValidationException(reader);

                return "Internal Server Error. For more information check server logs or contact administrator.";
            }
        }

        /// <summary>
        /// An empty body deserializes to null, and a JSON body without a name leaves Name null;
        /// both return normally, so the caller uses the generic message. A body that is not valid
        /// JSON, such as an HTML error page, throws InvalidOperationException carrying the parser's
        /// message instead.
        /// </summary>
        private void CheckForValidationException(StreamReader reader)
        {
            var textReader = new JsonTextReader(reader);
            Error errors;
            try
            {
                errors = _serializer.Deserialize<Error>(textReader);
            }
            catch (Exception exc)
            {
                _log.Fatal("HttpException", exc);
                throw new InvalidOperationException(exc.Message);
            }

            if (errors?.Name != null)
            {
                reader.Close();
                textReader.Close();
                throw new ValidationException(errors);
            }
        }

        /// <summary>
        /// Builds the absolute URL by joining the base URL and the route as strings, so each route
        /// carries its own leading slash and query string; every request gets the shared cookie
        /// container.
        /// </summary>
        private HttpWebRequest CreateRequest(string route, string httpMethod)
        {
            var request = (HttpWebRequest)WebRequest.Create(_serverUrl + route);
            request.Method = httpMethod;
            request.CookieContainer = _cookieContainer;
            if (UseCompression)
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return request;
        }

    }
}
