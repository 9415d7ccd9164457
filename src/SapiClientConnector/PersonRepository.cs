/*
 * Wraps the persons, person-document and lazy-data endpoints of a REST service behind
 * IPersonRepository. Most calls turn into exactly one request on the injected IHttpConnector.
 * ImportPerson is the exception: it reads the full person list first, then sends one create or
 * update per record. Methods that take an entity log its Id before the request, so a null argument
 * fails there before anything is sent. Nothing is cached, and the connector stored at construction
 * is the only state.
 */
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Norvivia.C4.SapiClientConnector
{
    internal class PersonRepository : IPersonRepository
    {
        /// <summary>
        /// The one connector shared by every request; it is stored without a null check, so a null
        /// value only shows up as a NullReferenceException on the first call.
        /// </summary>
        private readonly IHttpConnector _httpConnector;
        private static readonly Logger _log = Log.CreateLogger(typeof(PersonRepository).FullName);

        public PersonRepository(IHttpConnector httpConnector)
        {
            _log.TraceMethod("()");
            _httpConnector = httpConnector;
        }

        public List<RawPerson> LoadPersons()
        {
            _log.TraceMethod("()");
            // ImportPerson relies on this full list to learn which ids already exist; the basic
            // and subtree variants below differ from it only in the path.
            var result = _httpConnector.Get<List<RawPerson>>("/c4/sapi/v1/persons");
            return result;
        }

        public List<RawPerson> LoadPersonsBasic()
        {
            _log.Trace("()");
            var result = _httpConnector.Get<List<RawPerson>>("/c4/sapi/v1/persons/basic");
            return result;
        }

        public List<RawPerson> LoadPersonsSubtree(Guid subtreeRootId)
        {
            _log.TraceMethod($"SubtreeRootId='{subtreeRootId}'");
            var result = _httpConnector.Get<List<RawPerson>>($"/c4/sapi/v1/persons/{subtreeRootId}/subtree");
            return result;
        }

        public List<RawPerson> LoadPersonsSubtreeBasic(Guid subtreeRootId)
        {
            _log.TraceMethod($"SubtreeRootId='{subtreeRootId}'");
            var result = _httpConnector.Get<List<RawPerson>>($"/c4/sapi/v1/persons/{subtreeRootId}/subtreebasic");
            return result;
        }

        public RawPerson GetPerson(Guid personId)
        {
            _log.TraceMethod($"PersonId='{personId}'");
            var result = _httpConnector.Get<RawPerson>($"/c4/sapi/v1/persons/{personId}");
            return result;
        }

        public RawPerson GetPersonBasic(Guid personId)
        {
            _log.TraceMethod($"PersonId='{personId}'");
            var result = _httpConnector.Get<RawPerson>($"/c4/sapi/v1/persons/{personId}/basic");
            return result;
        }

        [Obsolete]
        public RawPerson GetCurrentLoggedUser()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<RawPerson>("/c4/sapi/v1/persons/loggeduser");
            return result;
        }

        [Obsolete]
        public RawPerson GetCurrentLoggedUserBasic()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<RawPerson>("/c4/sapi/v1/persons/loggeduserbasic");
            return result;
        }

        public RawPerson IdentifyByPhoto(byte[] photoDataBytes)
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Post<RawPerson>("/c4/sapi/v1/persons/identifybyphoto", photoDataBytes);
            return result;
        }

        public List<RawCredential> GetCredentials(Guid personId)
        {
            _log.TraceMethod($"PersonId='{personId}'");
            var result = _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/persons/{personId}/credentials");
            return result;
        }

        public List<RawPerson> FilterPerson(Guid filterId)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            // The filter is named only by its id in the query string; to pass values to a filter,
            // use FilterPersons, which posts them as a body.
            var result = _httpConnector.Get<List<RawPerson>>($"/c4/sapi/v1/persons?filter={filterId}");
            return result;
        }

        /// <summary>
        /// Posts the free-text filter as the body.
        /// </summary>
        public List<RawPerson> FilterPerson(string filter)
        {
            _log.TraceMethod("Filter='" + filter + "'");
            var result = _httpConnector.Post<List<RawPerson>>("/c4/sapi/v1/persons/search", filter);
            return result;
        }

        public List<RawPerson> FilterPersons(Guid filterId, Dictionary<string, object> arguments)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            // The arguments dictionary becomes the request body, and the filter id goes in the
            // path rather than the query string.
            var result = _httpConnector.Post<List<RawPerson>>($"/c4/sapi/v1/persons/{filterId}/filterarguments", arguments);
            return result;
        }

        public void CreatePerson(RawPerson person)
        {
            _log.TraceMethod($"PersonId='{person.Id}'");
            // Create posts to the collection path with no id, while UpdatePerson puts to a path
            // built from person.Id, so ImportPerson's choice between the two rests only on that
            // id.
            _httpConnector.Post("/c4/sapi/v1/persons", person);
        }

        public void UpdatePerson(RawPerson person)
        {
            _log.TraceMethod($"PersonId='{person.Id}'");
			_httpConnector.Put($"/c4/sapi/v1/persons/{person.Id}", person);
        }

        /// <summary>
        /// Upserts a batch: one GET of all persons fixes the set of existing ids before any write.
        /// Persons on the server but missing from the list are neither deleted nor archived, and an
        /// empty list still costs the full load.
        /// </summary>
        public void ImportPerson(List<RawPerson> persons)
        {
            _log.TraceMethod("()");
            var existingPersons = LoadPersons();
            var existingKeys = new Dictionary<Guid, object>();
            foreach (var person in existingPersons)
                existingKeys.Add(person.Id, null);

            var newPersonsHierarchy = Utils.ListToHierarchy(persons);
            // Records go out in the order SortHierarchyByParents returns, not in input order, each
            // as its own request, so the import is not one atomic step.
            var newPersonsSorted = Utils.SortHierarchyByParents(newPersonsHierarchy);
            foreach (var person in newPersonsSorted)
                if (!existingKeys.ContainsKey(person.Id))
                    CreatePerson(person);
                else
                    UpdatePerson(person);
        }

        public void DeletePerson(RawPerson person)
        {
            _log.TraceMethod($"PersonId='{person.Id}'");
			_httpConnector.Delete($"/c4/sapi/v1/persons/{person.Id}");
        }

        public void ArchivePerson(RawPerson person)
        {
            _log.TraceMethod($"PersonId='{person.Id}'");
			// The empty string is only the body; the /archive path suffix selects the action, as
			// /restore does below.
			_httpConnector.Put($"/c4/sapi/v1/persons/{person.Id}/archive", "");
        }

        public void RestorePerson(RawPerson person)
        {
            _log.TraceMethod($"PersonId='{person.Id}'");
			_httpConnector.Put($"/c4/sapi/v1/persons/{person.Id}/restore", "");
        }

        public Stream GetDocumentById(Guid docId)
        {
            // The connector's stream is returned unread and undisposed, so disposing it is left to
            // the caller.
            return _httpConnector.GetStream(string.Format("/c4/sapi/v1/persons/document/{0}", docId));
        }

        private Dictionary<Guid, Dictionary<string, object>> LoadLazyDataForCredential(List<string> prefixes, List<Guid> credentialIds)
        {
            _log.TraceMethod("()");

            var result = _httpConnector.Post<Dictionary<Guid, Dictionary<string, object>>>("/c4/sapi/v1/credentials/loadlazydata",
                new Dictionary<string, object>() { { "Prefixes", prefixes }, { "Ids", credentialIds } });
            return result;
        }

        public Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> personIds)
        {
            _log.TraceMethod("()");

            // The body is a dictionary with "Prefixes" and "Ids" keys, and the reply is read as a
            // Guid-keyed map of string-keyed value dictionaries.
            var result = _httpConnector.Post<Dictionary<Guid, IDictionary<string, object>>>("/c4/sapi/v1/persons/loadlazydata",
                new Dictionary<string, object>() { { "Prefixes", prefixes }, { "Ids", personIds } });
            return result;
        }

        private static byte[] StreamToBytes(Stream input)
        {
            var buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
