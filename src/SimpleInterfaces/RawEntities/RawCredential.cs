/*
 * Holds only a Guid Id; the credential, person and visit stores return these.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawCredential
    {
        public Guid Id { get; set; }
    }
}
