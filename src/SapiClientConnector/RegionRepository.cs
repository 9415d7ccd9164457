/*
 * Wraps the regions endpoints behind IRegionRepository, with one connector request per call except
 * in ImportRegion. That method loads all regions, then creates or updates each input record in
 * turn. The free-text search is handled differently from the other calls: it parses the response
 * text itself instead of using a typed Post. GetPresentPersons returns PersonInRegion entries for
 * one region. Nothing is cached; the connector passed to the constructor is the only state.
 */
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Norvivia.C4.SapiClientConnector
{
    internal class RegionRepository : IRegionRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(RegionRepository).FullName);
        private readonly IHttpConnector _httpConnector;

        public RegionRepository(IHttpConnector httpConnector)
        {
            _log.TraceMethod("()");
            _httpConnector = httpConnector;
        }

        public List<RawRegion> LoadRegions()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<List<RawRegion>>("/c4/sapi/v1/regions");
            return result;
        }

        public List<RawRegion> LoadRegionsBasic()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<List<RawRegion>>("/c4/sapi/v1/regions/basic");
            return result;
        }

        public List<RawRegion> LoadRegionsSubtree(Guid subtreeRootId)
        {
            _log.TraceMethod($"SubtreeRootId='{subtreeRootId}'");
            var result = _httpConnector.Get<List<RawRegion>>($"/c4/sapi/v1/regions/{subtreeRootId}/subtree");
            return result;
        }

        public List<RawRegion> LoadRegionsSubtreeBasic(Guid subtreeRootId)
        {
            _log.TraceMethod($"SubtreeRootId='{subtreeRootId}'");
            var result = _httpConnector.Get<List<RawRegion>>($"/c4/sapi/v1/regions/{subtreeRootId}/subtreebasic");
            return result;
        }

        public RawRegion GetRegion(Guid regionId)
        {
            _log.TraceMethod($"RegionId='{regionId}'");
            var result = _httpConnector.Get<RawRegion>($"/c4/sapi/v1/regions/{regionId}");
            return result;
        }

        public RawRegion GetRegionBasic(Guid regionId)
        {
            _log.TraceMethod($"RegionId='{regionId}'");
            var result = _httpConnector.Get<RawRegion>($"/c4/sapi/v1/regions/{regionId}/basic");
            return result;
        }

        public List<RawRegion> FilterRegion(Guid filterId)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            var result = _httpConnector.Get<List<RawRegion>>($"/c4/sapi/v1/regions?filter={filterId}");
            return result;
        }

        public List<RawRegion> FilterRegion(string filter)
        {
            _log.TraceMethod("filter='" + filter + "'");
            // This uses the non-generic Post and parses its text result with Newtonsoft.Json; a
            // body of "null" or an empty one yields a null list rather than an empty list.
            var result = _httpConnector.Post("/c4/sapi/v1/regions/search", filter);
            var regions = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RawRegion>>(result);
            return regions;
        }

        public List<PersonInRegion> GetPresentPersons(Guid regionId)
        {
            _log.TraceMethod($"RegionId='{regionId}'");
            // Reads the region's /person path into PersonInRegion items, a type distinct from
            // RawPerson.
            return _httpConnector.Get<List<PersonInRegion>>($"/c4/sapi/v1/regions/{regionId}/person");
        }

        public void CreateRegion(RawRegion region)
        {
            _log.TraceMethod($"RegionId='{region.Id}'");
            _httpConnector.Post("/c4/sapi/v1/regions", region);
        }

        public void UpdateRegion(RawRegion region)
        {
            _log.TraceMethod($"RegionId='{region.Id}'");
            _httpConnector.Put($"/c4/sapi/v1/regions/{region.Id}", region);
        }

        /// <summary>
        /// Same upsert as for persons: server region ids are read once up front. Each input region
        /// is created if its id is missing and updated otherwise, and regions absent from the input
        /// stay on the server untouched.
        /// </summary>
        public void ImportRegion(List<RawRegion> regions)
        {
            _log.TraceMethod("()");
            var existingRegions = LoadRegions();
            var existingKeys = new Dictionary<Guid, object>();
            foreach (var region in existingRegions)
                existingKeys.Add(region.Id, null);

            var newRegionsHierarchy = Utils.ListToHierarchy(regions);
            var newRegionsSorted = Utils.SortHierarchyByParents(newRegionsHierarchy);
            // Regions are sent in the order SortHierarchyByParents returns, each as a separate
            // request, so the batch is not applied as one atomic step.
            foreach (var region in newRegionsSorted)
                if (!existingKeys.ContainsKey(region.Id))
                    CreateRegion(region);
                else
                    UpdateRegion(region);
            
        }

        public void DeleteRegion(RawRegion region)
        {
            _log.TraceMethod($"RegionId='{region.Id}'");
            _httpConnector.Delete($"/c4/sapi/v1/regions/{region.Id}");
        }

        public void ArchiveRegion(RawRegion region)
        {
            _log.TraceMethod($"RegionId='{region.Id}'");
            // Archive and restore send an empty string body; the path suffix alone selects the
            // action.
            _httpConnector.Put($"/c4/sapi/v1/regions/{region.Id}/archive", "");
        }

        public void RestoreRegion(RawRegion region)
        {
            _log.TraceMethod($"RegionId='{region.Id}'");
            _httpConnector.Put($"/c4/sapi/v1/regions/{region.Id}/restore", "");
        }

        public Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> regionIds)
        {
            _log.TraceMethod("()");

            // The body keys "Prefixes" and "Ids" match the persons version; only the path differs.
            var result = _httpConnector.Post<Dictionary<Guid, IDictionary<string, object>>>("/c4/sapi/v1/regions/loadlazydata",
                new Dictionary<string, object>() { { "Prefixes", prefixes }, { "Ids", regionIds } });
            return result;
        }
    }
}
