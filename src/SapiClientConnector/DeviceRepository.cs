/*
 * Reads and changes devices through the server API. Each method but the constructor logs its
 * arguments, then makes one call on the injected IHttpConnector under /c4/sapi/v1/devices. The
 * exceptions are GetCanAddUnderDefinition, which always throws, and ImportDevice, which combines
 * LoadDevices, CreateDevice and UpdateDevice. Lookups mostly come in full and Basic pairs. No
 * state is kept besides the connector and the static logger.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Norvivia.C4.SapiClientConnector.Internal;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    /// <summary>
    /// Surrepository class
    /// </summary>
    internal class DeviceRepository : IDeviceRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(DeviceRepository).FullName);
        private readonly IHttpConnector _httpConnector;

        public DeviceRepository(IHttpConnector httpConnector)
        {
            // Unlike CredentialRepository, construction itself writes a trace entry.
            _log.TraceMethod("()");
            _httpConnector = httpConnector;
        }

        public List<RawDevice> LoadDevices()
        {
            _log.TraceMethod("()");

            var result = _httpConnector.Get<List<RawDevice>>("/c4/sapi/v1/devices");
            return result;
        }
        public List<RawDevice> LoadDevicesBasic()
        {
            _log.TraceMethod("()");

            var result = _httpConnector.Get<List<RawDevice>>("/c4/sapi/v1/devices/basic");
            return result;
        }

        public List<RawDevice> LoadDevicesSubtree(Guid subtreeRootId)
        {
            _log.TraceMethod($"SubtreeRootId={subtreeRootId}");

            // The subtree root id is placed in the path before the subtree segment.
            var result = _httpConnector.Get<List<RawDevice>>($"/c4/sapi/v1/devices/{subtreeRootId}/subtree");
            return result;
        }

        public List<RawDevice> LoadDevicesSubtreeBasic(Guid subtreeRootId)
        {
            _log.TraceMethod($"SubtreeRootId={subtreeRootId}");

            var result = _httpConnector.Get<List<RawDevice>>($"/c4/sapi/v1/devices/{subtreeRootId}/subtreebasic");
            return result;
        }

        public RawDevice GetDevice(Guid deviceId)
        {
            _log.TraceMethod($"DeviceId='{deviceId}'");
            var result = _httpConnector.Get<RawDevice>($"/c4/sapi/v1/devices/{deviceId}");
            return result;
        }

        public RawDevice GetDeviceBasic(Guid deviceId)
        {
            _log.TraceMethod($"DeviceId='{deviceId}'");
            var result = _httpConnector.Get<RawDevice>($"/c4/sapi/v1/devices/{deviceId}/basic");
            return result;
        }

        public List<RawDevice> FilterDevice(Guid filterId)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            // This overload sends the filter id as a query-string parameter on the root device
            // path.
            var result = _httpConnector.Get<List<RawDevice>>($"/c4/sapi/v1/devices?filter={filterId}");
            return result;
        }

        public List<RawDevice> FilterDevice(string filter)
        {
            _log.TraceMethod($"filter='{filter}'");
            // The string overload instead posts the filter text as the body to the search path, so
            // filter text never appears in the URL.
            var result = _httpConnector.Post<List<RawDevice>>($"/c4/sapi/v1/devices/search", filter);
            return result;
        }

        public Dictionary<Guid, List<Guid>> GetStatuses(DateTime changedFrom)
        {
            _log.TraceMethod($"changedFrom='{changedFrom}'");
            // The round-trip "o" format with the invariant culture gives the same text on every
            // client culture, keeping fractional seconds and the DateTime kind or offset.
            var iso = changedFrom.ToString("o", CultureInfo.InvariantCulture);
            // The ISO text is passed through UrlEncode before being appended after changedFrom=.
            var encoded = HttpUtility.UrlEncode(iso);
            var result = _httpConnector.Get<Dictionary<Guid, List<Guid>>>("/c4/sapi/v1/devices/statuses?changedFrom=" + encoded);
            return result;
        }

        public Dictionary<Guid, string> GetSubStatuses()
        {
            _log.TraceMethod("()");
            // The method name says sub-statuses, but the path requested is multistatuses.
            var result = _httpConnector.Get<Dictionary<Guid, string>>("/c4/sapi/v1/devices/multistatuses");
            return result;
        }


        public Dictionary<Guid, List<Guid>> GetCanAddUnderDefinition()
        {
            // Every call throws NotSupportedException; no request is made.
            throw new NotSupportedException();
        }

        public List<RawDevice> GetAllParents(Guid deviceId)
        {
            _log.TraceMethod($"DeviceId='{deviceId}'");
            // Returns the parent devices of the given device as a flat list.
            return _httpConnector.Get<List<RawDevice>>($"/c4/sapi/v1/devices/{deviceId}/parents");
        }

        public Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> deviceIds)
        {
            _log.TraceMethod("()");
            // The body uses the same Prefixes and Ids keys as the credential lazy-data call.
            return _httpConnector.Post<Dictionary<Guid, IDictionary<string, object>>>(
                "/c4/sapi/v1/devices/loadlazydata",
                new Dictionary<string, object>
                {{"Prefixes", prefixes}, {"Ids", deviceIds}});
        }

        public void CreateDevice(RawDevice device)
        {
            _log.TraceMethod($"DeviceId='{device.Id}'");
            _httpConnector.Post("/c4/sapi/v1/devices", device);
        }

        public void UpdateDevice(RawDevice device)
        {
            _log.TraceMethod($"DeviceId='{device.Id}'");
            // The path uses device.Id, so the entity must carry the id of the device being
            // replaced.
            _httpConnector.Put($"/c4/sapi/v1/devices/{device.Id}", device);
        }

        public void ImportDevice(List<RawDevice> devices)
        {
            _log.TraceMethod("()");
            // One full LoadDevices request is made per import to learn which ids already exist.
            var existingDevices = LoadDevices();
            var existingKeys = new Dictionary<Guid, object>();
            foreach (var item in existingDevices)
                existingKeys.Add(item.Id, null);
            var newDevicesHierarchy = Utils.ListToHierarchy(devices);
            // The input list is passed through Utils.ListToHierarchy and then
            // Utils.SortHierarchyByParents, so the create and update calls follow the order the
            // second helper returns.
            var newDevices = Utils.SortHierarchyByParents(newDevicesHierarchy);
            foreach (var item in newDevices)
            {
                // Ids absent from the snapshot are created and the rest updated. The snapshot is
                // not refreshed inside the loop, and this method does not undo earlier writes if a
                // later call fails.
                if (!existingKeys.ContainsKey(item.Id))
                    CreateDevice(item);
                else
                    UpdateDevice(item);
            }
        }

        public void DeleteDevice(RawDevice device)
        {
            _log.TraceMethod($"DeviceId='{device.Id}'");
            _httpConnector.Delete($"/c4/sapi/v1/devices/{device.Id}");
        }

        public void ArchiveDevice(RawDevice device)
        {
            _log.TraceMethod($"DeviceId='{device.Id}'");
            // Archive and restore send a PUT with an empty-string body; only the device id and the
            // final path segment select the action.
            _httpConnector.Put($"/c4/sapi/v1/devices/{device.Id}/archive", "");
        }

        public void RestoreDevice(RawDevice device)
        {
            _log.TraceMethod($"DeviceId='{device.Id}'");
            _httpConnector.Put($"/c4/sapi/v1/devices/{device.Id}/restore", "");
        }
    }
}
