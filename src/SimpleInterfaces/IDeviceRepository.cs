/*
 * Device store behind IConnector.Devices. Three reads come in plain and Basic forms: all devices,
 * a subtree under a root Id, and one device by Id. FilterDevice takes either a filter Id or a
 * filter text. RawDevice carries Id and ParentId, so results fit Utils.ListToHierarchy. The writes
 * are create, update, import of a list, delete, archive and restore.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IDeviceRepository
    {
        List<RawDevice> LoadDevices();

        List<RawDevice> LoadDevicesBasic();

        List<RawDevice> LoadDevicesSubtree(Guid subtreeRootId);

        List<RawDevice> LoadDevicesSubtreeBasic(Guid subtreeRootId);

        RawDevice GetDevice(Guid deviceId);

        RawDevice GetDeviceBasic(Guid deviceId);

        List<RawDevice> FilterDevice(Guid filterId);

        List<RawDevice> FilterDevice(string filter);

        Dictionary<Guid, List<Guid>> GetStatuses(DateTime changedFrom);

        Dictionary<Guid, string> GetSubStatuses();

        Dictionary<Guid, List<Guid>> GetCanAddUnderDefinition();

        List<RawDevice> GetAllParents(Guid deviceId);

        Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> deviceIds);

        void CreateDevice(RawDevice device);

        void UpdateDevice(RawDevice device);

        void ImportDevice(List<RawDevice> devices);

        void DeleteDevice(RawDevice device);

        void ArchiveDevice(RawDevice device);

        void RestoreDevice(RawDevice device);
    }
}
