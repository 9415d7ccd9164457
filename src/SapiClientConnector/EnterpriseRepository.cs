/*
 * Wraps the server's enterprise endpoints with one method per operation. Each method logs a trace
 * line and forwards to the shared IHttpConnector, which does the HTTP call, the JSON serialization
 * and the error translation. Per-item routes are built from the enterprise's Id, so that Id must
 * be set on the object passed in.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    internal class EnterpriseRepository : IEnterpriseRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(EnterpriseRepository).FullName);

        private readonly IHttpConnector _httpConnector;

        public EnterpriseRepository(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        public List<RawEnterprise> LoadEnterprises()
        {
            _log.TraceMethod("()");
            return _httpConnector.Get<List<RawEnterprise>>("/c4/sapi/v1/enterprise");
        }

        public RawEnterprise GetEnterprise(Guid enterpriseId)
        {
            _log.TraceMethod($"EnterpriseId='{enterpriseId}'");
            return _httpConnector.Get<RawEnterprise>($"/c4/sapi/v1/enterprise/{enterpriseId}");
        }

        /// <summary>
        /// The new enterprise is sent as the POST body, and the response is read as a list rather
        /// than as a single item.
        /// </summary>
        public List<RawEnterprise> CreateEnterprise(RawEnterprise enterprise)
        {
            _log.TraceMethod($"Enterprise='{enterprise}'");
            return _httpConnector.Post<List<RawEnterprise>>("/c4/sapi/v1/enterprise", enterprise);
        }

        public void UpdateEnterprise(RawEnterprise enterprise)
        {
            _log.TraceMethod($"Enterprise='{enterprise}'");
            _httpConnector.Put($"/c4/sapi/v1/enterprise/{enterprise.Id}", enterprise);
        }

        /// <summary>
        /// Sends the whole list as one PUT to the collection route, unlike UpdateEnterprise, which
        /// targets a single Id; the response text is discarded.
        /// </summary>
        public void ImportEnterprise(List<RawEnterprise> enterprises)
        {
            _log.TraceMethod($"Enterprises='{enterprises}'");
            _httpConnector.Put("/c4/sapi/v1/enterprise", enterprises);
        }

        public void DeleteEnterprise(RawEnterprise enterprise)
        {
            _log.TraceMethod($"Enterprise='{enterprise}'");
            _httpConnector.Delete($"/c4/sapi/v1/enterprise/{enterprise.Id}");
        }

        public void ArchiveEnterprise(RawEnterprise enterprise)
        {
            _log.TraceMethod($"Enterprise='{enterprise}'");
            // The body is an empty string, which the connector serializes as a JSON empty string;
            // archive and restore differ only in the route suffix.
            _httpConnector.Put($"/c4/sapi/v1/enterprise/{enterprise.Id}/archive", "");
        }

        public void RestoreEnterprise(RawEnterprise enterprise)
        {
            _log.TraceMethod($"Enterprise='{enterprise}'");
            _httpConnector.Put($"/c4/sapi/v1/enterprise/{enterprise.Id}/restore", "");
        }
    }
}
