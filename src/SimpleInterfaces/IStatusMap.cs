/*
 * Adds devices, reparents one by Id, and answers a map from Guid to a Guid list for a dynamic
 * query.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IStatusMap
    {
        void Add(RawDevice entity);

        void ChangeParent(RawDevice entity, Guid newParentId);

        Dictionary<Guid, List<Guid>> Get(dynamic dynQuery);
    }
}
