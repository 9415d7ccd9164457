/*
 * Region presence records behind IConnector.RegionPresences: list, get by Id, filter by a filter
 * Id with named arguments, and create, update or delete.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IRegionPresenceHistory
    {
        List<RawRegionPresence> GetAll();

        RawRegionPresence Get(Guid id);

        List<RawRegionPresence> Filter(Guid filterId, Dictionary<string, object> arguments);

        void Create(RawRegionPresence regionPresence);

        void Update(RawRegionPresence regionPresence);

        void Delete(RawRegionPresence regionPresence);
    }
}
