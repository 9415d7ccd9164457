/*
 * Ticket store behind IConnector.TicketManagement: load all, get by Id, filter by a filter Id with
 * or without named arguments, and create, update or delete.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface ITicketManagement
    {
        List<RawTicket> LoadTickets();

        RawTicket GetTicket(Guid ticketId);

        List<RawTicket> FilterTickets(Guid filterId);

        List<RawTicket> FilterTickets(Guid filterId, Dictionary<string, object> arguments);

        void Update(RawTicket ticket);

        void Create(RawTicket ticket);

        void Delete(RawTicket ticket);
    }
}
