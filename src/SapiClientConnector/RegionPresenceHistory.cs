/*
 * Reads, filters, creates, updates and deletes region presence records under
 * /c4/sapi/v1/regionpresences. Each call traces its arguments and then sends one request through
 * the injected HTTP connector.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    internal class RegionPresenceHistory : IRegionPresenceHistory
    {
        #region Constructors

        public RegionPresenceHistory(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        #endregion Constructors

        #region Methods

        public List<RawRegionPresence> GetAll()
        {
            _log.TraceMethod($"()");
            return _httpConnector.Get<List<RawRegionPresence>>($"/c4/sapi/v1/regionpresences");
        }

        public RawRegionPresence Get(Guid id)
        {
            _log.TraceMethod($"RegionPresenceId='{id}'");
            return _httpConnector.Get<RawRegionPresence>($"/c4/sapi/v1/regionpresences/{id}");
        }

        public List<RawRegionPresence> Filter(Guid filterId, Dictionary<string, object> arguments)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            // The filter id is placed in the path as a filterId= segment, not as a query string,
            // and the arguments dictionary goes as the POST body; the response is read back as a
            // list.
            return _httpConnector.Post<List<RawRegionPresence>>($"/c4/sapi/v1/regionpresences/filterId={filterId}", arguments);
        }

        public void Create(RawRegionPresence regionPresence)
        {
            _log.TraceMethod($"RegionPresenceId='{regionPresence.Id}'");
            _httpConnector.Post($"/c4/sapi/v1/regionpresences", regionPresence);
        }

        public void Update(RawRegionPresence regionPresence)
        {
            _log.TraceMethod($"RegionPresenceId='{regionPresence.Id}'");
            // Update puts to the collection path, so unlike Delete the record's id reaches the
            // server only inside the body.
            _httpConnector.Put($"/c4/sapi/v1/regionpresences", regionPresence);
        }

        public void Delete(RawRegionPresence regionPresence)
        {
            _log.TraceMethod($"RegionPresenceId='{regionPresence.Id}'");
            // Delete sends only the id in the path; the rest of the record is not transmitted.
            _httpConnector.Delete($"/c4/sapi/v1/regionpresences/{regionPresence.Id}");
        }

        #endregion Methods

        #region Fields

        private readonly IHttpConnector _httpConnector;
        private static readonly Logger _log = Log.CreateLogger(typeof(RegionPresenceHistory).FullName);

        #endregion Fields
    }
}
