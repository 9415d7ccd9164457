/*
 * Holds only a Guid Id; IEnterpriseRepository reads and writes these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawEnterprise
    {
        public Guid Id { get; set; }
    }
}
