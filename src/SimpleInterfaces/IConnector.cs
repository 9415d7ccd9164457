/*
 * Entry point of a connection. Connect takes a server URL, user name and password, reports a
 * ConnectionResult and hands back a session token; Disconnect ends the session. Each repository
 * property groups the calls for one kind of record, and Messages gives the pump for live messages.
 * The example program uses these only after Connect returned Ok.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IConnector
    {
        ConnectionResult Connect(Uri serverUrl, string userName, string password, out string sessionToken);

        void Disconnect();

        void SetUserContext(ConnectedClientId userContext);

        IMessagePump Messages { get; }

        IPersonRepository Persons { get; }

        IDeviceRepository Devices { get; }

        IRegionRepository Regions { get; }

        ILogRepository Logs { get; }

        IDriverRepository Drivers { get; }

        IPermissionRepository Permissions { get; }

        IVisitorModuleRepository VisitorModule { get; }

        ICredentialRepository Credentials { get; }

        IEnterpriseRepository Enterprise { get; }

        ITicketManagement TicketManagement { get; }

        IEventRepository Event { get; }

        ICalendarRepository Calendars { get; }

        IStatusMap StatusMap { get; }

        IRegionPresenceHistory RegionPresences { get; }

        Dictionary<string, Dictionary<string, string>> GetTranslationResources();
    }
}
