/*
 * Opens and keeps a session with the server's sapi HTTP interface and exposes the repositories
 * that use it. All repositories share one HttpConnector built in the constructor; Connect sets its
 * URL, asks the server which login type the user has, runs forms or Windows login to get a session
 * token, then starts a keep-alive timer. The password is kept as a SecureString so Reconnect can
 * log in again. Disconnect stops the message pump, drops the password and keep-alive, then logs
 * out.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.Logging;
using Newtonsoft.Json;
using Norvivia.C4.SapiClientConnector.Internal;

namespace Norvivia.C4.SapiClientConnector
{
    internal class SapiConnector : IConnector, IDisposable
    {
        /// <summary>
        /// This is needed to be able to have individual Json converters per call
        /// When Json is converting interfaces and classes the TypeNameHandling.Auto is used to cast it back to
        /// the correct type for serialization.
        /// If the class have a custom serializer, then it takes priority over TypeNameHanling
        /// If you do not add your converter here it will not be used.
        /// The type names read back are bound only to known types, see KnownTypesBinder.
        /// </summary>
        internal static readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new KnownTypesBinder(),
            DateParseHandling = DateParseHandling.DateTime,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            Converters = new List<JsonConverter> { new DictionaryConverter() },
        };
        /// <summary>
        /// Built on first use by the matching property below, over the same HttpConnector as the
        /// other repositories.
        /// </summary>
        private IEventRepository _event;
        private ICalendarRepository _calendars;
        private IStatusMap _statusMap;
        private IRegionPresenceHistory _regionPresences;

        private static readonly Logger _log = Log.CreateLogger(typeof(SapiConnector).FullName);

        private readonly HttpConnector _httpConnector;
        /// <summary>
        /// Replaced on each Connect and disposed by Dispose; Reconnect reads it back to log in
        /// again.
        /// </summary>
        private SecureString _secureUserPassword;
        private string _userName;
        private Uri _serverUrl;
        private SapiKeepAlive _sapiKeepAlive;


        protected string SessionToken = string.Empty;

        public SapiConnector()
        {
            _httpConnector = new HttpConnector();
            // JsonConvert.DefaultSettings is process-wide, so from here on every JsonConvert call
            // without its own settings, in any code, uses these, including the known-types
            // binding.
            JsonConvert.DefaultSettings = () => JsonSerializerSettings;
            Messages = new MessagePump(_httpConnector, this);
            // The visitor module gets the same credential repository instance that is exposed as
            // Credentials.
            var credentialRepository = new CredentialRepository(_httpConnector);
            Persons = new PersonRepository(_httpConnector);
            Devices = new DeviceRepository(_httpConnector);
            Regions = new RegionRepository(_httpConnector);
            Logs = new LogRepository(_httpConnector);
            Drivers = new DriverRepository(_httpConnector);
            Permissions = new PermissionRepository(_httpConnector);
            VisitorModule = new VisitorModuleRepository(_httpConnector, credentialRepository);
            Enterprise = new EnterpriseRepository(_httpConnector);
            TicketManagement = new TicketManagement(_httpConnector);
            Credentials = credentialRepository;
        }

        public ConnectionResult Connect(Uri serverUrl, string userName, string password, out string sessionToken)
        {
            _httpConnector.SetUrl(serverUrl);
            _serverUrl = serverUrl;
            _userName = userName;
            // ConvertToSecureString throws on a null password, before any request is sent.
            _secureUserPassword?.Dispose();
            _secureUserPassword = ConvertToSecureString(password);
            _log.Trace(string.Format("Server URL ='{0}', User name='{1}'", serverUrl, userName));
            // The user name is URL-encoded, so "a b" is sent as "a+b".
            var responseMessage = _httpConnector.Get("/c4/sapi/auth/logintype?username=" + HttpUtility.UrlEncode(userName), out var connectionResult);
            sessionToken = "";
            // On an empty or null reply the connector's own result is passed back with an empty
            // token.
            if (string.IsNullOrEmpty(responseMessage))
            {
                return connectionResult;
            }
            string loginType;
            try
            {
                // The reply is a JSON string, e.g. "Forms" with its quotes, which deserializes to
                // Forms; bad JSON is logged and reported as Exception.
                loginType = JsonConvert.DeserializeObject<string>(responseMessage);
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);
                return ConnectionResult.Exception;
            }

            // A login type other than Forms or Windows runs no login, leaves the token empty and
            // so ends as Unauthorized below.
            if (loginType == "Forms")
            {
                var ret = FormsAuthentication(userName, password, out sessionToken);
                if (ret != ConnectionResult.Ok)
                    return ret;
            }
            else if (loginType == "Windows")
            {
                var ret = WindowsAuthentication(userName, password, out sessionToken);
                if (ret != ConnectionResult.Ok)
                    return ret;
            }

            // A login step can report Ok yet yield an empty token; that too counts as
            // Unauthorized.
            if (string.IsNullOrEmpty(sessionToken))
            {
                return ConnectionResult.Unauthorized;
            }
            SessionToken = sessionToken;
            // Any keep-alive from an earlier Connect is disposed first, so one connector runs at
            // most one keep-alive timer.
            _sapiKeepAlive?.Dispose();
            _sapiKeepAlive = new SapiKeepAlive(_httpConnector);
            return ConnectionResult.Ok;
        }

        public void Disconnect()
        {
            _log.TraceMethod();
            // The pump stops before the keep-alive and stored password go, and the logout request
            // is sent last over the same HttpConnector.
            Messages.Stop();
            Dispose();
            _httpConnector.Get("/c4/sapi/auth/logout", out var _);
        }

        public void SetUserContext(ConnectedClientId userContext)
        {
        }

        public IMessagePump Messages { get; set; }

        public IPersonRepository Persons { get; set; }

        public IDeviceRepository Devices { get; set; }

        public IRegionRepository Regions { get; set; }

        public ILogRepository Logs { get; set; }

        public IDriverRepository Drivers { get; set; }

        public IPermissionRepository Permissions { get; set; }

        public IVisitorModuleRepository VisitorModule { get; set; }

        public ICredentialRepository Credentials { get; set; }

        public IEnterpriseRepository Enterprise { get; set; }

        public ITicketManagement TicketManagement { get; set; }

        /// <summary>
        /// These four properties build their repository on first access and return that same one
        /// afterwards.
        /// </summary>
        public IEventRepository Event => _event ?? (_event = new EventRepository(_httpConnector));

        public ICalendarRepository Calendars => _calendars ?? (_calendars = new CalendarRepository(_httpConnector));

        public IStatusMap StatusMap => _statusMap ?? (_statusMap = new StatusMap(_httpConnector));

        public IRegionPresenceHistory RegionPresences => _regionPresences ?? (_regionPresences = new RegionPresenceHistory(_httpConnector));
        public Dictionary<string, Dictionary<string, string>> GetTranslationResources()
        {
            // Always throws; this connector offers no translation resources.
            throw new NotSupportedException();
        }

        #region Private Methods

        internal ConnectionResult Reconnect()
        {
            // Repeats Connect with the stored URL, user name and password; the new token lands in
            // SessionToken and the out value is dropped.
            return Connect(_serverUrl, _userName, SecureStringToString(_secureUserPassword), out var _);
        }
        /// <summary>
        /// Copies the secure string into unmanaged Unicode memory, reads it into a normal string,
        /// and in finally zeroes and frees that memory even if reading fails.
        /// </summary>
        private static string SecureStringToString(SecureString value)
        {
            var valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(value);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        private static SecureString ConvertToSecureString(string password)
        {
            if (password == null)
                throw new InvalidOperationException("Password cannot be null");
            var securePassword = new SecureString();

            foreach (var c in password)
                securePassword.AppendChar(c);

            securePassword.MakeReadOnly();
            return securePassword;
        }

        /// <summary>
        /// Forms login takes two requests: the first, with only the user name, returns salts; the
        /// password is hashed locally with them, and the second request sends user name and hash
        /// and returns the session token. On an empty reply to either, the connector's result comes
        /// back with an empty token.
        /// </summary>
        private ConnectionResult FormsAuthentication(string userName, string password, out string sessionToken)
        {
            var responseMessage = _httpConnector.Get("/c4/sapi/auth/forms?username=" + HttpUtility.UrlEncode(userName), out var connectionResult);
            sessionToken = "";
            if (string.IsNullOrEmpty(responseMessage))
            {
                return connectionResult;
            }
            responseMessage = JsonConvert.DeserializeObject<string>(responseMessage);
            var passwordHash = CalculateHash(password, responseMessage);


            // The hash is Base64, whose '+', '/' and '=' would break the query string; encoding
            // turns them into %2b, %2f and %3d.
            passwordHash = HttpUtility.UrlEncode(passwordHash);


            responseMessage = _httpConnector.Get("/c4/sapi/auth/forms?username=" + HttpUtility.UrlEncode(userName) + "&passwordHash=" + passwordHash, out connectionResult);
            if (string.IsNullOrEmpty(responseMessage))
            {
                return connectionResult;
            }
            sessionToken = JsonConvert.DeserializeObject<string>(responseMessage);

            return ConnectionResult.Ok;
        }

        /// <summary>
        /// Splits the salts on line breaks, dropping empty lines, and runs Rfc2898DeriveBytes once
        /// per salt, feeding each round's Base64 result in as the next round's password. Each salt
        /// is padded with spaces to at least 20 characters, which keeps it above the class's 8-byte
        /// minimum; longer salts are not cut. Each round yields 64 bytes, i.e. 88 Base64
        /// characters; with no salts the password comes back unchanged.
        /// </summary>
        private static string CalculateHash(string password, string salts)
        {
            var saltArray = salts.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            var hashedPass = password;
            foreach (var salt in saltArray)
            {
                using (var deriveBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(hashedPass, Encoding.UTF8.GetBytes(salt.PadRight(20))))
                {
                    hashedPass = Convert.ToBase64String(deriveBytes.GetBytes(64));
                }
            }
            return hashedPass;
        }

        /// <summary>
        /// Windows login sends the credentials with one request; the token is parsed only from a
        /// non-empty reply, and the connector's result is returned as is, leaving Connect to reject
        /// an empty token.
        /// </summary>
        private ConnectionResult WindowsAuthentication(string userName, string password, out string sessionToken)
        {
            _log.Trace("User='" + userName + "'");
            var credentials = new NetworkCredential(userName, password);
            var responseMessage = _httpConnector.Get("/c4/sapi/auth/windows", out var connectionResult, credentials);
            sessionToken = "";
            if (!string.IsNullOrEmpty(responseMessage))
            {
                sessionToken = JsonConvert.DeserializeObject<string>(responseMessage);
            }
            return connectionResult;
        }

        #endregion

        /// <summary>
        /// Drops the stored password and stops the keep-alive; unlike Disconnect, it neither stops
        /// the message pump nor logs out.
        /// </summary>
        public void Dispose()
        {
            _secureUserPassword?.Dispose();
            _sapiKeepAlive?.Dispose();
        }
    }
}
