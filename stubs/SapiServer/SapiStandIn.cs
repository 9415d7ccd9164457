// Stand-in for the server's web API (SAPI), written from what the connector sends and reads. It
// keeps logins, sessions, messages and records in memory on 127.0.0.1; it is not the real server,
// and data that comes from devices, drivers or stored filters answers empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Norvivia.Logging;

namespace SapiServer
{
    public class SapiStandIn : IDisposable
    {
        private const string SessionCookie = "C4Session";
        private static readonly Logger _log = Log.CreateLogger(typeof(SapiStandIn).FullName);
        private readonly Dictionary<string, string> _users = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _windowsUsers = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _salts = new Dictionary<string, string>();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly RecordStore _records = new RecordStore();
        private HttpListener _listener;
        private Thread _thread;

        public string Url { get; private set; }

        public void AddUser(string name, string password)
        {
            _users[name] = password;
        }

        public void AddWindowsUser(string name, string password)
        {
            _windowsUsers[name] = password;
        }

        public void Start(int port)
        {
            _log.TraceMethod($"Port='{port}'");
            Url = $"http://127.0.0.1:{port}/";
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _log.TraceMethod();
            _listener?.Close();
            _thread?.Join();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed.
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    _log.Error(e.Message, e);
                    Answer(context.Response, 500, null);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            // The connector joins the server URL, which ends in "/", with a route that starts with one.
            var path = Regex.Replace(request.RawUrl.Split('?')[0], "/{2,}", "/").Trim('/');
            _log.Trace(request.HttpMethod + " " + path);
            var token = request.Cookies[SessionCookie]?.Value;
            _sessions.TryGetValue(token ?? "", out var session);

            if (path.StartsWith("c4/sapi/auth/"))
            {
                HandleAuth(request, response, path.Substring("c4/sapi/auth/".Length), token, session);
                return;
            }
            if (!path.StartsWith("c4/sapi/v1/"))
            {
                Answer(response, 404, null);
                return;
            }
            if (session == null)
            {
                Answer(response, 401, null);
                return;
            }

            var segments = path.Substring("c4/sapi/v1/".Length).Split('/').ToList();
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var data = body.Length == 0 ? null : JToken.Parse(body);

            if (segments[0] == "messages")
            {
                HandleMessages(request, response, segments, data, session);
                return;
            }
            var (status, answer) = _records.Handle(request.HttpMethod, segments, request.QueryString, data);
            Answer(response, status, answer);
        }

        private void HandleAuth(HttpListenerRequest request, HttpListenerResponse response, string action, string token, Session session)
        {
            var userName = request.QueryString["username"] ?? "";
            switch (action)
            {
                case "logintype":
                    Answer(response, 200, _windowsUsers.ContainsKey(userName) ? "Windows" : "Forms");
                    return;
                case "forms":
                    var passwordHash = request.QueryString["passwordHash"];
                    if (passwordHash == null)
                    {
                        var salts = string.Join("\n", Enumerable.Range(0, 3).Select(_ => Guid.NewGuid().ToString("N")));
                        _salts[userName] = salts;
                        Answer(response, 200, salts);
                    }
                    else if (_users.TryGetValue(userName, out var password) && _salts.TryGetValue(userName, out var userSalts)
                        && CalculateHash(password, userSalts) == passwordHash)
                        Answer(response, 200, OpenSession(response));
                    else
                        Answer(response, 200, "");
                    return;
                case "windows":
                    var authorization = request.Headers["Authorization"];
                    if (authorization == null || !authorization.StartsWith("Basic "))
                    {
                        response.AddHeader("WWW-Authenticate", "Basic realm=\"C4\"");
                        Answer(response, 401, null);
                        return;
                    }
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
                    if (_windowsUsers.TryGetValue(pair[0], out var windowsPassword) && pair.Length == 2 && pair[1] == windowsPassword)
                        Answer(response, 200, OpenSession(response));
                    else
                        Answer(response, 403, null);
                    return;
                case "keepalive":
                    Answer(response, session == null ? 401 : 200, session == null ? null : "OK");
                    return;
                case "logout":
                    _sessions.Remove(token ?? "");
                    Answer(response, 200, true);
                    return;
                default:
                    Answer(response, 404, null);
                    return;
            }
        }

        private string OpenSession(HttpListenerResponse response)
        {
            var token = Guid.NewGuid().ToString("N");
            _sessions[token] = new Session();
            response.SetCookie(new Cookie(SessionCookie, token, "/"));
            return token;
        }

        /// <summary>
        /// The chain of key derivations the connector computes from the password and the salts.
        /// </summary>
        private static string CalculateHash(string password, string salts)
        {
            var hashed = password;
            foreach (var salt in salts.Split('\n'))
            {
                using (var kdf = new Rfc2898DeriveBytes(hashed, Encoding.UTF8.GetBytes(salt.PadRight(20))))
                    hashed = Convert.ToBase64String(kdf.GetBytes(64));
            }
            return hashed;
        }

        private void HandleMessages(HttpListenerRequest request, HttpListenerResponse response, List<string> segments, JToken data, Session session)
        {
            var action = segments.Count > 1 ? segments[1] : "";
            if (request.HttpMethod == "GET" && action == "")
            {
                var ifNoneMatch = request.Headers["If-None-Match"]?.Trim('"');
                if (session.Queue.Count == 0 && ifNoneMatch == session.ETag && ifNoneMatch != null)
                {
                    response.AddHeader("ETag", "\"" + session.ETag + "\"");
                    Answer(response, 304, null);
                    return;
                }
                session.ETag = Guid.NewGuid().ToString("N");
                response.AddHeader("ETag", "\"" + session.ETag + "\"");
                Answer(response, 200, new JArray(session.Queue));
                session.Queue.Clear();
                return;
            }
            switch (action)
            {
                case "":
                    foreach (var receiver in _sessions.Values.Where(s => s.Delivering))
                        receiver.Queue.Add(data);
                    break;
                case "start":
                case "stop":
                    session.Delivering = action == "start";
                    break;
                case "setfilter":
                    session.FilterId = segments[2];
                    break;
                case "clearfilter":
                    session.FilterId = null;
                    break;
                default:
                    Answer(response, 404, null);
                    return;
            }
            Answer(response, 200, true);
        }

        private static void Answer(HttpListenerResponse response, int status, JToken body)
        {
            response.StatusCode = status;
            if (body == null)
                return;
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private class Session
        {
            public bool Delivering { get; set; }

            public string FilterId { get; set; }

            public string ETag { get; set; }

            public List<JToken> Queue { get; } = new List<JToken>();
        }
    }
}
