/*
 * Region store behind IConnector.Regions. All regions, a subtree under a root Id and one region by
 * Id each come in plain and Basic forms. GetPresentPersons lists PersonInRegion entries for a
 * region Id. The writes are create, update, import of a list, delete, archive and restore.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IRegionRepository
    {
        List<RawRegion> LoadRegions();

        List<RawRegion> LoadRegionsBasic();

        List<RawRegion> LoadRegionsSubtree(Guid subtreeRootId);

        List<RawRegion> LoadRegionsSubtreeBasic(Guid subtreeRootId);

        RawRegion GetRegion(Guid regionId);

        RawRegion GetRegionBasic(Guid regionId);

        List<RawRegion> FilterRegion(Guid filterId);

        List<RawRegion> FilterRegion(string filter);

        List<PersonInRegion> GetPresentPersons(Guid regionId);

        void CreateRegion(RawRegion region);

        void UpdateRegion(RawRegion region);

        void ImportRegion(List<RawRegion> regions);

        void DeleteRegion(RawRegion region);

        void ArchiveRegion(RawRegion region);

        void RestoreRegion(RawRegion region);

        Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> regionIds);
    }
}
