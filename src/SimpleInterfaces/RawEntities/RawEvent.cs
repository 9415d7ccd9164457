/*
 * Holds only a Guid Id; IEventRepository lists and creates these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawEvent
    {
        public Guid Id { get; set; }
    }
}
