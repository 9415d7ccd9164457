/*
 * Maps visitor operations onto REST paths under /c4/sapi/v1/visitors through the shared HTTP
 * connector: GETs for one or all visitors, a POST to the collection to create, PUT and DELETE on
 * the visitor's id path, and a stream GET for documents. Each method traces the id first, so a
 * null visitor makes Create, Update or Delete throw before any request.
 */
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;
using System;
using System.Collections.Generic;
using System.IO;

namespace Norvivia.C4.SapiClientConnector
{
    internal class VisitorRepository : IVisitorRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(VisitorRepository).FullName);
        private readonly IHttpConnector _httpConnector;

        public VisitorRepository(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        public List<RawVisitor> GetAll()
        {
            _log.TraceMethod();
            var visitors = _httpConnector.Get<List<RawVisitor>>("/c4/sapi/v1/visitors");
            return visitors;
        }

        public RawVisitor Get(Guid visitorId)
        {
            _log.TraceMethod(string.Format("visitorId='{0}'", visitorId));
            var visitor = _httpConnector.Get<RawVisitor>(string.Format("/c4/sapi/v1/visitors/{0}", visitorId));
            return visitor;
        }

        /// <summary>
        /// Create posts to the collection path, not an id path, while Update and Delete put the
        /// visitor's Id into the path.
        /// </summary>
        public void Create(RawVisitor visitor)
        {
            _log.TraceMethod(string.Format("visitorId='{0}'", visitor.Id));
            _httpConnector.Post("/c4/sapi/v1/visitors", visitor);
        }
        public void Update(RawVisitor visitor)
        {
            _log.TraceMethod(string.Format("visitorId='{0}'", visitor.Id));
            _httpConnector.Put(string.Format("/c4/sapi/v1/visitors/{0}", visitor.Id), visitor);
        }

        public void Delete(RawVisitor visitor)
        {
            _log.TraceMethod(string.Format("visitorId='{0}'", visitor.Id));
            _httpConnector.Delete(string.Format("/c4/sapi/v1/visitors/{0}", visitor.Id));
        }

        /// <summary>
        /// The document path sits under /visitors/document, beside the id paths; the stream is
        /// returned unread.
        /// </summary>
        public Stream GetDocumentById(Guid docId)
        {
            _log.TraceMethod(string.Format("docId='{0}'", docId));
            return _httpConnector.GetStream(string.Format("/c4/sapi/v1/visitors/document/{0}", docId));
        }
    }
}
