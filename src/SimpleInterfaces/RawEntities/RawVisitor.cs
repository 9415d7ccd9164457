/*
 * Holds only a Guid Id; IVisitorRepository reads and writes these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawVisitor
    {
        public Guid Id { get; set; }
    }
}
