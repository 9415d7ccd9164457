/*
 * Holds only a Guid Id; the message pump sends and delivers these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawMessage
    {
        public Guid Id { get; set; }
    }
}
