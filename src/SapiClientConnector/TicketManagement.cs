/*
 * Reads and changes tickets through the server API. Each method but the constructor traces its
 * argument, then makes one IHttpConnector call under /c4/sapi/v1/tickets and returns the
 * deserialized result where there is one. No state is kept besides the connector and the static
 * logger.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    /// <summary>
    /// Sure API to get ticket instances.
    /// </summary>
    internal class TicketManagement : ITicketManagement
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(TicketManagement).FullName);
        private readonly IHttpConnector _httpConnector;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketManagement"/> class.
        /// </summary>
        public TicketManagement(IHttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
        }

        public List<RawTicket> LoadTickets()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<List<RawTicket>>("/c4/sapi/v1/tickets");
            return result;
        }

        public RawTicket GetTicket(Guid ticketId)
        {
            // The trace entry is labelled AlarmId although it carries the ticket id; the same
            // label is used in Update, Create and Delete, so log searches for tickets must use it.
            _log.TraceMethod($"AlarmId='{ticketId}'");
            var result = _httpConnector.Get<RawTicket>($"/c4/sapi/v1/tickets/{ticketId}");
            return result;
        }

        public List<RawTicket> FilterTickets(Guid filterId)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            // Without arguments, the filter is applied with a plain GET on the filter path.
            var result = _httpConnector.Get<List<RawTicket>>($"/c4/sapi/v1/tickets/{filterId}/filter");
            return result;    
        }

        public List<RawTicket> FilterTickets(Guid filterId, Dictionary<string, object> arguments)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            // With arguments, the dictionary is posted as the body to filterarguments; the
            // arguments themselves are not logged.
            var result = _httpConnector.Post<List<RawTicket>>($"/c4/sapi/v1/tickets/{filterId}/filterarguments", arguments);
            return result;
        }

        public void Update(RawTicket ticket)
        {
            _log.TraceMethod($"AlarmId='{ticket.Id}'");
            // The ticket's own Id selects which ticket the PUT replaces.
            _httpConnector.Put($"/c4/sapi/v1/tickets/{ticket.Id}", ticket);
        }

        public void Create(RawTicket ticket)
        {
            _log.TraceMethod($"AlarmId='{ticket.Id}'");
            _httpConnector.Post("/c4/sapi/v1/tickets", ticket);
        }

        public void Delete(RawTicket ticket)
        {
            _log.TraceMethod($"AlarmId='{ticket.Id}'");
            _httpConnector.Delete($"/c4/sapi/v1/tickets/{ticket.Id}");
        }
    }
}
