/*
 * Drives the connector's repositories against the SapiStandIn server. Covered are import order,
 * subtrees, archive and restore, credential merging, log time windows, and how server errors
 * surface as exceptions. xUnit creates a new instance for each test, so each test gets its own
 * server and session. Most record types share AssertCreateReadUpdateDelete, which checks a round
 * trip by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Xunit;

namespace Norvivia.C4.Tests
{
    public class RepositoryTests : StandInTest
    {
        private readonly IConnector _connector;

        public RepositoryTests()
        {
            // Opens a forms session as admin on the server the base constructor has just started
            // for this test.
            _connector = Login();
        }

        [Fact]
        public void PersonsImportParentsFirstAndLoadArchiveRestoreDelete()
        {
            var persons = _connector.Persons;
            var root = new RawPerson { Id = Guid.NewGuid() };
            var child = new RawPerson { Id = Guid.NewGuid(), ParentId = root.Id };

            // The child comes before its parent here, yet the next line expects root first, so the
            // stored order puts parents ahead of children.
            persons.ImportPerson(new List<RawPerson> { child, root });
            Assert.Equal(new[] { root.Id, child.Id }, persons.LoadPersons().Select(person => person.Id));
            // Importing the same two again leaves the count at two, so a repeated import must not
            // add copies.
            persons.ImportPerson(new List<RawPerson> { child, root });
            Assert.Equal(2, persons.LoadPersons().Count);
            Assert.Equal(root.Id, persons.GetPerson(child.Id).ParentId);
            Assert.Equal(2, persons.LoadPersonsSubtree(root.Id).Count);
            // Guid.ToString gives lower-case hex, and the upper-case form must still find the
            // child, so the filter must match regardless of case.
            Assert.Equal(child.Id, persons.FilterPerson(child.Id.ToString().ToUpperInvariant()).Single().Id);

            // An archived person drops out of LoadPersons and comes back after RestorePerson,
            // while DeletePerson removes it from the list.
            persons.ArchivePerson(child);
            Assert.Equal(root.Id, persons.LoadPersons().Single().Id);
            persons.RestorePerson(child);
            Assert.Equal(2, persons.LoadPersons().Count);
            persons.DeletePerson(child);
            Assert.Equal(root.Id, persons.LoadPersons().Single().Id);
        }

        [Fact]
        public void DevicesImportSubtreeParentsFilter()
        {
            var devices = _connector.Devices;
            var root = new RawDevice { Id = Guid.NewGuid() };
            var child = new RawDevice { Id = Guid.NewGuid(), ParentId = root.Id };

            devices.ImportDevice(new List<RawDevice> { child, root });

            // The subtree of the root includes the root itself, listed before its child.
            Assert.Equal(new[] { root.Id, child.Id }, devices.LoadDevicesSubtree(root.Id).Select(device => device.Id));
            // The child itself is not counted among its parents; only the root is returned.
            Assert.Equal(root.Id, devices.GetAllParents(child.Id).Single().Id);
            Assert.Equal(child.Id, devices.FilterDevice(child.Id.ToString()).Single().Id);
        }

        [Fact]
        public void RegionsImportGetFilterDelete()
        {
            var regions = _connector.Regions;
            var root = new RawRegion { Id = Guid.NewGuid() };
            var child = new RawRegion { Id = Guid.NewGuid(), ParentId = root.Id };

            regions.ImportRegion(new List<RawRegion> { child, root });

            Assert.Equal(root.Id, regions.GetRegion(child.Id).ParentId);
            Assert.Equal(child.Id, regions.FilterRegion(child.Id.ToString()).Single().Id);
            // Deleting the child leaves the root in place.
            regions.DeleteRegion(child);
            Assert.Equal(root.Id, regions.LoadRegions().Single().Id);
        }

        [Fact]
        public void CredentialsCreateUpdateMergeAndValidate()
        {
            var credentials = _connector.Credentials;
            var card = new RawCredential { Id = Guid.NewGuid() };
            var pin = new RawCredential { Id = Guid.NewGuid() };
            var combinationId = Guid.NewGuid();

            credentials.Create(card);
            Assert.Equal(card.Id, credentials.GetById(card.Id).Id);
            credentials.Update(card);
            Assert.Equal(card.Id, credentials.GetAll().Single().Id);
            // Merging links both credentials to combinationId, and the lookup returns them in the
            // order they were passed.
            credentials.MergeCredentials(new List<RawCredential> { card, pin }, combinationId);
            Assert.Equal(new[] { card.Id, pin.Id }, credentials.GetCredentialsByCombinationId(combinationId).Select(credential => credential.Id));
            credentials.UnmergeCredentials(combinationId);
            Assert.Empty(credentials.GetCredentialsByCombinationId(combinationId));
            // card was created earlier and cannot be created again, while pin was never passed to
            // Create on its own and still can be.
            Assert.False(credentials.CanCreateCredential(card));
            Assert.True(credentials.CanCreateCredential(pin));
        }

        [Fact]
        public void LogsLoadByTimeWindowAndTop()
        {
            var logs = _connector.Logs;
            logs.CreateLog(new RawLog { Id = Guid.NewGuid() });
            logs.CreateLog(new RawLog { Id = Guid.NewGuid() });
            // A local time carries a "+" offset, which reaches the server only when encoded.
            var from = DateTime.Now.AddMinutes(-1);
            // from is local time and to is UTC, so both kinds of DateTime go through the query.
            var to = DateTime.UtcNow.AddMinutes(1);

            Assert.Equal(2, logs.LoadLogsByCreateTime(from, to, 10).Count);
            // A top of 1 limits the answer to one of the two logs.
            Assert.Single(logs.LoadLogsBySourceTime(from, to, 1));
            // This window runs from about 2 hours 1 minute ago to 59 minutes ago (one minute ahead
            // minus an hour), before either log was created, so it is empty.
            Assert.Empty(logs.LoadLogsByCreateTime(from.AddHours(-2), to.AddHours(-1), 10));
        }

        [Fact]
        public void EnterprisesCreateImportDelete()
        {
            var enterprises = _connector.Enterprise;
            var first = new RawEnterprise { Id = Guid.NewGuid() };
            var second = new RawEnterprise { Id = Guid.NewGuid() };

            // CreateEnterprise answers a list, here holding just the created enterprise.
            Assert.Equal(first.Id, enterprises.CreateEnterprise(first).Single().Id);
            // first is imported again beside second, and the count of two shows it is not
            // duplicated.
            enterprises.ImportEnterprise(new List<RawEnterprise> { first, second });
            Assert.Equal(2, enterprises.LoadEnterprises().Count);
            enterprises.DeleteEnterprise(first);
            Assert.Equal(second.Id, enterprises.LoadEnterprises().Single().Id);
        }

        [Fact]
        public void Tickets()
        {
            var tickets = _connector.TicketManagement;
            AssertCreateReadUpdateDelete(new RawTicket { Id = Guid.NewGuid() }, ticket => ticket.Id,
                tickets.Create, tickets.GetTicket, tickets.LoadTickets, tickets.Update, tickets.Delete);
        }

        [Fact]
        public void Permissions()
        {
            var permissions = _connector.Permissions;
            AssertCreateReadUpdateDelete(new Permission { Id = Guid.NewGuid(), PermissionType = Guid.NewGuid() }, permission => permission.Id,
                permissions.Create, permissions.GetPermission, permissions.GetAll, permissions.Update, permissions.Delete);
        }

        [Fact]
        public void Calendars()
        {
            var calendars = _connector.Calendars;
            AssertCreateReadUpdateDelete(new RawCalendar { Id = Guid.NewGuid() }, calendar => calendar.Id,
                calendars.Create, calendars.Get, calendars.GetAll, calendars.Update, calendars.Delete);
        }

        [Fact]
        public void Events()
        {
            var events = _connector.Event;
            var simpleEvent = new RawEvent { Id = Guid.NewGuid() };

            events.Create(simpleEvent);

            Assert.Equal(simpleEvent.Id, events.Get(simpleEvent.Id).Id);
            Assert.Equal(simpleEvent.Id, events.GetAll().Single().Id);
            // The only stored event has no children.
            Assert.Empty(events.GetChildren(simpleEvent.Id));
        }

        [Fact]
        public void Receptions()
        {
            var receptions = _connector.VisitorModule.Receptions;
            AssertCreateReadUpdateDelete(new RawReception { Id = Guid.NewGuid() }, reception => reception.Id,
                receptions.Create, receptions.Get, receptions.GetAll, receptions.Update, receptions.Delete);
        }

        [Fact]
        public void Visitors()
        {
            var visitors = _connector.VisitorModule.Visitors;
            AssertCreateReadUpdateDelete(new RawVisitor { Id = Guid.NewGuid() }, visitor => visitor.Id,
                visitors.Create, visitors.Get, visitors.GetAll, visitors.Update, visitors.Delete);
        }

        [Fact]
        public void Visits()
        {
            var visits = _connector.VisitorModule.Visits;
            AssertCreateReadUpdateDelete(new RawVisit { Id = Guid.NewGuid() }, visit => visit.Id,
                visits.Create, visits.GetVisit, visits.GetAll, visits.Update, visits.Delete);
        }

        [Fact]
        public void RegionPresences()
        {
            var presences = _connector.RegionPresences;
            AssertCreateReadUpdateDelete(new RawRegionPresence { Id = Guid.NewGuid() }, presence => presence.Id,
                presences.Create, presences.Get, presences.GetAll, presences.Update, presences.Delete);
        }

        [Fact]
        public void VisitorSettingsComeBack()
        {
            var settings = _connector.VisitorModule.Settings;

            settings.Update(new RawVisitorModuleSettings());

            // The settings carry no Id to compare, so only a non-null answer is checked.
            Assert.NotNull(settings.Get());
        }

        [Fact]
        public void StatusMapAnswersAMap()
        {
            var device = new RawDevice { Id = Guid.NewGuid() };

            _connector.StatusMap.Add(device);
            _connector.StatusMap.ChangeParent(device, Guid.NewGuid());

            // Add and ChangeParent only have to succeed; the map asked for afterwards is expected
            // to be empty.
            Assert.Empty(_connector.StatusMap.Get(new { DeviceIds = new[] { device.Id } }));
        }

        [Fact]
        public void DriversLoadAnEmptyList()
        {
            Assert.Empty(_connector.Drivers.LoadDrivers(Guid.NewGuid()));
        }

        [Fact]
        public void ErrorsEndInTheirExceptions()
        {
            var person = new RawPerson { Id = Guid.NewGuid() };
            _connector.Persons.CreatePerson(person);

            // A second create with the same Id must fail, with the server's error text
            // AlreadyExists as the message.
            Assert.Equal("AlreadyExists", Assert.Throws<ValidationException>(() => _connector.Persons.CreatePerson(person)).Message);
            Assert.Throws<InvalidOperationException>(() => _connector.Persons.GetPerson(Guid.NewGuid()));
            _connector.Disconnect();
            // The server answers 401 when a request carries no valid session, and after Disconnect
            // that is expected as UnauthorizedAccessException.
            Assert.Throws<UnauthorizedAccessException>(() => _connector.Persons.LoadPersons());
            Server.Dispose();
            // The listener is closed and not restarted, so the request cannot connect at all,
            // expected as WebException with status ConnectFailure.
            Assert.Equal(WebExceptionStatus.ConnectFailure, Assert.Throws<WebException>(() => _connector.Persons.DeletePerson(person)).Status);
        }

        /// <summary>
        /// Creates, reads by Id, updates, lists and deletes one record. getAll must hold exactly
        /// that record after the update and nothing after the delete, so the store must hold no
        /// other record of that type.
        /// </summary>
        private static void AssertCreateReadUpdateDelete<T>(T record, Func<T, Guid> idOf, Action<T> create, Func<Guid, T> get, Func<List<T>> getAll,
            Action<T> update, Action<T> delete)
        {
            create(record);
            Assert.Equal(idOf(record), idOf(get(idOf(record))));
            update(record);
            Assert.Equal(idOf(record), idOf(getAll().Single()));
            delete(record);
            Assert.Empty(getAll());
        }
    }
}
