/*
 * Maps visit operations onto REST paths under /c4/sapi/v1/visits through the shared HTTP
 * connector: reads are GETs, creation is a POST to the collection, update a PUT and deletion a
 * DELETE on the visit's own path, and documents come back as streams. Each method traces its
 * arguments first, so a null visit passed to Create, Update or Delete throws at the trace line
 * before any request is made.
 */
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;
using System;
using System.Collections.Generic;
using System.IO;

namespace Norvivia.C4.SapiClientConnector
{
    internal class VisitRepository : IVisitRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(VisitRepository).FullName);
        private readonly IHttpConnector _httpConnector;
        private readonly ICredentialRepository _credentialRepository;

        public VisitRepository(IHttpConnector httpConnector, ICredentialRepository credentialRepository)
        {
            _httpConnector = httpConnector;
            _credentialRepository = credentialRepository;
        }

        public List<RawVisit> GetAll()
        {
            _log.TraceMethod();
            var visits = _httpConnector.Get<List<RawVisit>>("/c4/sapi/v1/visits");
            return visits;
        }

        /// <summary>
        /// Both ids become path segments, reception first and state second; each Guid formats as 32
        /// hex digits in hyphenated groups, giving /c4/sapi/v1/visits/{reception}/{state}.
        /// </summary>
        public List<RawVisit> GetAll(Guid receptionId, Guid visitState)
        {
            _log.TraceMethod(string.Format("ReceptionId={0}, VisitStateId={1}", receptionId, visitState));
            var visits = _httpConnector.Get<List<RawVisit>>($"/c4/sapi/v1/visits/{receptionId}/{visitState}");
            return visits;
        }

        public RawVisit GetVisit(Guid visitId)
        {
            _log.TraceMethod(string.Format("VisitId='{0}'", visitId));
            var visit = _httpConnector.Get<RawVisit>(string.Format("/c4/sapi/v1/visits/{0}", visitId));
            return visit;
        }

        /// <summary>
        /// Unlike the two-id GetAll, this path ends in /filter after the reception id.
        /// </summary>
        public List<RawVisit> Filter(Guid receptionId)
        {
            _log.TraceMethod(string.Format("ReceptionId='{0}'", receptionId));
            var visits = _httpConnector.Get<List<RawVisit>>(string.Format("/c4/sapi/v1/visits/{0}/filter", receptionId));
            return visits;
        }

        public void Create(RawVisit visit)
        {
            _log.TraceMethod(string.Format("visit='{0}'", visit.Id));
            _httpConnector.Post("/c4/sapi/v1/visits", visit);
        }

        public void Update(RawVisit visit)
        {
            _log.TraceMethod(string.Format("visit='{0}'", visit.Id));
            _httpConnector.Put(string.Format("/c4/sapi/v1/visits/{0}", visit.Id), visit);
        }

        public void Delete(RawVisit visit)
        {
            _log.TraceMethod(string.Format("visit='{0}'", visit.Id));
            _httpConnector.Delete(string.Format("/c4/sapi/v1/visits/{0}", visit.Id));
        }

        /// <summary>
        /// A visit's credentials come from a sub-path of that visit.
        /// </summary>
        public List<RawCredential> GetCredentials(Guid visitId)
        {
            _log.TraceMethod(string.Format("VisitId='{0}'", visitId));
            var credentials = _httpConnector.Get<List<RawCredential>>(string.Format("/c4/sapi/v1/visits/{0}/credentials", visitId));
            return credentials;
        }

        /// <summary>
        /// The stream from GetStream is returned as received; nothing here reads or closes it.
        /// </summary>
        public Stream GetDocumentById(Guid docId)
        {
            _log.TraceMethod(string.Format("docId='{0}'", docId));
            return _httpConnector.GetStream(string.Format("/c4/sapi/v1/visits/document/{0}", docId));
        }
    }
}
