/*
 * Holds only a Guid Id; ILogRepository returns and creates these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawLog
    {
        public Guid Id { get; set; }
    }
}
