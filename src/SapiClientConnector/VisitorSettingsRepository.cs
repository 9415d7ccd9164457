/*
 * Reads and writes the visitor module settings object at /c4/sapi/v1/visitorsettings through the
 * shared HTTP connector: Get issues a GET and Update a PUT of the whole object to that same path,
 * with no id in it.
 */
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    internal class VisitorSettingsRepository : IVisitorSettingsRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(VisitorSettingsRepository).FullName);

        private readonly IHttpConnector _httpConnector;

        public VisitorSettingsRepository(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        public RawVisitorModuleSettings Get()
        {
            _log.TraceMethod();
            return _httpConnector.Get<RawVisitorModuleSettings>("/c4/sapi/v1/visitorsettings");
        }

        public void Update(RawVisitorModuleSettings visitorModuleSettings)
        {
            _log.TraceMethod();
            _httpConnector.Put("/c4/sapi/v1/visitorsettings", visitorModuleSettings);
        }
    }
}
