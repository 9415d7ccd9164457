/*
 * Holds only a Guid Id; IReceptionRepository reads and writes these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawReception
    {
        public Guid Id { get; set; }
    }
}
