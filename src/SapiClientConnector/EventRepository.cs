/*
 * Fetches events by id, all at once, or as the parents or children of one event, and posts new
 * ones, each as a single request through the injected HTTP connector under /c4/sapi/v1/events.
 * Every call first writes a trace entry to a logger shared across instances. Results are whatever
 * the connector deserializes into a RawEvent or a list of them.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    internal class EventRepository : IEventRepository
    {
        #region Constructors

        public EventRepository(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        #endregion Constructors

        #region Methods

        public List<RawEvent> GetAll()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<List<RawEvent>>($"/c4/sapi/v1/events");
            return result;
        }

        public RawEvent Get(Guid id)
        {
            _log.TraceMethod($"EventId='{id}'");
            return _httpConnector.Get<RawEvent>($"/c4/sapi/v1/events/{id}");
        }

        public List<RawEvent> GetParents(Guid id)
        {
            _log.TraceMethod($"EventId='{id}'");
            return _httpConnector.Get<List<RawEvent>>($"/c4/sapi/v1/events/{id}/parents");
        }

        public List<RawEvent> GetChildren(Guid id)
        {
            _log.TraceMethod($"EventId='{id}'");
            return _httpConnector.Get<List<RawEvent>>($"/c4/sapi/v1/events/{id}/childrens");
        }

        /// <summary>
        /// Events can only be created here. The id is read only for tracing while the body carries
        /// it, and a null event throws before the request is sent.
        /// </summary>
        public void Create(RawEvent simpleEvent)
        {
            _log.TraceMethod($"EventId='{simpleEvent.Id}'");
            _httpConnector.Post($"/c4/sapi/v1/events", simpleEvent);
        }

        #endregion Methods

        #region Fields

        private readonly IHttpConnector _httpConnector;
        private static readonly Logger _log = Log.CreateLogger(typeof(EventRepository).FullName);

        #endregion Fields
    }
}
