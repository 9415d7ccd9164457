/*
 * Maps listing, reading, creating, updating and deleting receptions onto the receptions endpoints,
 * each method sending exactly one request through the injected IHttpConnector and keeping no other
 * state.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    internal class ReceptionRepository : IReceptionRepository
    {
        private readonly IHttpConnector _httpConnector;
        private static readonly Logger _log = Log.CreateLogger(typeof(ReceptionRepository).FullName);

        public ReceptionRepository(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        public List<RawReception> GetAll()
        {
            _log.TraceMethod("()");
            return _httpConnector.Get<List<RawReception>>("/c4/sapi/v1/receptions");
        }

        public RawReception Get(Guid receptionId)
        {
            _log.TraceMethod($"ReceptionId='{receptionId}'");
            return _httpConnector.Get<RawReception>($"/c4/sapi/v1/receptions/{receptionId}");
        }

        public void Create(RawReception reception)
        {
            // A null reception throws here when Id is read, before any request is sent; Update and
            // Delete fail the same way.
            _log.TraceMethod($"ReceptionId='{reception.Id}'");
            _httpConnector.Post("/c4/sapi/v1/receptions", reception);
        }

        public void Update(RawReception reception)
        {
            _log.TraceMethod($"ReceptionId='{reception.Id}'");
            // Update and Delete take their target from reception.Id in the path, while Create
            // posts to the collection path.
            _httpConnector.Put($"/c4/sapi/v1/receptions/{reception.Id}", reception);
        }

        public void Delete(RawReception reception)
        {
            _log.TraceMethod($"ReceptionId='{reception.Id}'");
            _httpConnector.Delete($"/c4/sapi/v1/receptions/{reception.Id}");
        }
    }
}
