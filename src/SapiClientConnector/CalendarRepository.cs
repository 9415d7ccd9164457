/*
 * Exposes calendar read, create, update and delete operations by turning each call into one
 * request on the injected HTTP connector under /c4/sapi/v1/calendars. Every method first writes a
 * trace entry through a logger shared by all instances, then issues its request. Reads return
 * whatever the connector deserializes, and writes return nothing.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    internal class CalendarRepository : ICalendarRepository
    {
        #region Constructors

        public CalendarRepository(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        #endregion Constructors

        #region Methods

        public List<RawCalendar> GetAll()
        {
            _log.TraceMethod("()");
            return _httpConnector.Get<List<RawCalendar>>($"/c4/sapi/v1/calendars");
        }

        public RawCalendar Get(Guid calendarId)
        {
            _log.TraceMethod($"CalendarId='{calendarId}'");
            return _httpConnector.Get<RawCalendar>($"/c4/sapi/v1/calendars/{calendarId}");
        }

        public void Create(RawCalendar calendar)
        {
            // Create posts to the collection path with no id in the URL, so the id travels only in
            // the body; a null calendar throws at the trace line before any request is sent.
            _log.TraceMethod($"CalendarId='{calendar.Id}'");
            _httpConnector.Post($"/c4/sapi/v1/calendars", calendar);
        }

        public void Update(RawCalendar calendar)
        {
            _log.TraceMethod($"CalendarId='{calendar.Id}'");
            _httpConnector.Put($"/c4/sapi/v1/calendars/{calendar.Id}", calendar);
        }

        public void Delete(RawCalendar calendar)
        {
            _log.TraceMethod($"CalendarId='{calendar.Id}'");
            _httpConnector.Delete($"/c4/sapi/v1/calendars/{calendar.Id}");
        }

        #endregion Methods

        #region Fields

        private readonly IHttpConnector _httpConnector;
        private static readonly Logger _log = Log.CreateLogger(typeof(CalendarRepository).FullName);

        #endregion Fields
    }
}
