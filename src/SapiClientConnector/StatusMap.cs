/*
 * Adds devices to the status map, moves them under a new parent and queries status mappings, each
 * through one request on the injected HTTP connector.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;
using Newtonsoft.Json;

namespace Norvivia.C4.SapiClientConnector
{
    internal class StatusMap : IStatusMap
    {
        #region Constructors

        internal StatusMap(IHttpConnector connector)
        {
            _httpConnector = connector;
        }

        #endregion Constructors

        #region Methods

        public void Add(RawDevice entity)
        {
            _log.Trace($"DeviceEntityId='{entity.Id}'");
            _httpConnector.Post("/c4/sapi/v1/statusmaps", entity);
        }

        public void ChangeParent(RawDevice entity, Guid newParentId)
        {
            _log.Trace($"NewParentId='{newParentId}'");
            _httpConnector.Put($"/c4/sapi/v1/statusmaps?newparentid={newParentId}", entity);
        }

        public Dictionary<Guid, List<Guid>> Get(dynamic dynQuery)
        {
            _log.Trace($"dynQuery='{dynQuery}'");
            // The query is sent with PUT and the reply is bound dynamically. Because
            // DeserializeObject's overload is chosen at run time, the reply must be a JSON string,
            // and each key and each listed value is parsed as a Guid.
            dynamic statusmaps = _httpConnector.Put("/c4/sapi/v1/statusmaps/statuses", dynQuery);

            dynamic jsonObject = JsonConvert.DeserializeObject<Dictionary<Guid, List<Guid>>>(statusmaps);

            return jsonObject;
        }

        #endregion Methods

        #region Fields

        private readonly IHttpConnector _httpConnector;
        private static readonly Logger _log = Log.CreateLogger(typeof(StatusMap).FullName);

        #endregion Fields
    }
}
