/*
 * Holds only a Guid Id; IRegionPresenceHistory reads and writes these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawRegionPresence
    {
        public Guid Id { get; set; }
    }
}
