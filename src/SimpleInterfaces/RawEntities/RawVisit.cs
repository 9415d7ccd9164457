/*
 * Holds only a Guid Id; IVisitRepository reads and writes these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawVisit
    {
        public Guid Id { get; set; }
    }
}
