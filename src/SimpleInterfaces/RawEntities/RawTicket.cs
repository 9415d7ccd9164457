/*
 * Holds only a Guid Id; ITicketManagement reads and writes these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawTicket
    {
        public Guid Id { get; set; }
    }
}
