/*
 * Reads and writes credentials through the server API. Each public method logs its arguments at
 * trace level, then makes one call on the injected IHttpConnector to a path under
 * /c4/sapi/v1/credentials. It returns whatever the connector deserializes. Most lookups come in
 * pairs, where the Basic variant targets a sibling path ending in basic, categorybasic,
 * holderbasic and so on. The class keeps no state beyond the connector and the shared static
 * logger, so calls can be made in any order and no result is cached.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    /// <summary>
    /// Surrepository class
    /// </summary>
    internal class CredentialRepository : ICredentialRepository
    {
        /// <summary>
        /// One logger is shared by every instance, named after the full type name so trace output
        /// can be filtered per repository.
        /// </summary>
        private static readonly Logger _log = Log.CreateLogger(typeof(CredentialRepository).FullName);
        private readonly IHttpConnector _httpConnector;

        public CredentialRepository(IHttpConnector httpConnector)
        {
            // The connector is stored without a null check, so a null connector only shows up as a
            // NullReferenceException on the first request.
            _httpConnector = httpConnector;
        }

        public List<RawCredential> GetAll()
        {
            _log.TraceMethod("()");

            // Returns the full collection from the root path; GetAllBasic below differs only in
            // the trailing basic segment.
            var result = _httpConnector.Get<List<RawCredential>>("/c4/sapi/v1/credentials");
            return result;
        }

        public List<RawCredential> GetAllBasic()
        {
            _log.TraceMethod("()");

            var result = _httpConnector.Get<List<RawCredential>>("/c4/sapi/v1/credentials/basic");
            return result;
        }

        public RawCredential GetById(Guid id)
        {
            _log.TraceMethod($"CredentialId='{id}'");
            // The Guid is interpolated with its default format, hyphenated hex groups such as
            // 00000000-0000-0000-0000-000000000000 in shape, directly into the path with no
            // further encoding.
            var result = _httpConnector.Get<RawCredential>($"/c4/sapi/v1/credentials/{id}");
            return result;
        }

        public RawCredential GetByIdBasic(Guid id)
        {
            _log.TraceMethod($"CredentialId='{id}'");
            var result = _httpConnector.Get<RawCredential>($"/c4/sapi/v1/credentials/{id}/basic");
            return result;
        }

        public List<RawCredential> GetByCategory(Guid credentialCategoryId)
        {
            _log.TraceMethod($"CredentialCategoryId='{credentialCategoryId}'");
            // The category id takes the position a credential id takes in GetById; only the
            // trailing category segment tells the two requests apart.
            var result = _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/credentials/{credentialCategoryId}/category");
            return result;
        }

        public List<RawCredential> GetByCategoryBasic(Guid credentialCategoryId)
        {
            _log.TraceMethod($"CredentialCategoryId='{credentialCategoryId}'");
            var result = _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/credentials/{credentialCategoryId}/categorybasic");
            return result;
        }

        public List<RawCredential> GetByHolder(Guid holderId)
        {
            _log.TraceMethod($"HolderId='{holderId}'");
            // The holder id likewise sits in the id position, with holder as the final segment
            // selecting all credentials of that holder.
            var result = _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/credentials/{holderId}/holder");
            return result;
        }

        public List<RawCredential> GetByHolderBasic(Guid holderId)
        {
            _log.TraceMethod($"HolderId='{holderId}'");
            var result = _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/credentials/{holderId}/holderbasic");
            return result;
        }

        public List<RawCredential> GetUnassignedCards()
        {
            _log.TraceMethod("()");
            // Cards not assigned to anyone are fetched from a fixed path with no arguments.
            var result = _httpConnector.Get<List<RawCredential>>("/c4/sapi/v1/credentials/unassigned");
            return result;
        }

        public List<RawCredential> GetUnassignedCardsBasic()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<List<RawCredential>>("/c4/sapi/v1/credentials/unassignedbasic");
            return result;
        }

        public void Create(RawCredential credential)
        {
            // Reading credential.Id for the log line means a null credential throws
            // NullReferenceException here, before any request is sent; Update and Delete behave
            // the same way.
            _log.TraceMethod($"CredentialId='{credential.Id}'");
            _httpConnector.Post("/c4/sapi/v1/credentials", credential);
        }

        public void Update(RawCredential credential)
        {
            _log.TraceMethod($"CredentialId='{credential.Id}'");
            // The target path is built from the entity's own Id, so that Id must identify the
            // credential being replaced.
            _httpConnector.Put($"/c4/sapi/v1/credentials/{credential.Id}", credential);
        }

        public void Delete(RawCredential credential)
        {
            _log.TraceMethod($"CredentialId='{credential.Id}'");
            // Only the Id is used; the rest of the entity is not sent.
            _httpConnector.Delete($"/c4/sapi/v1/credentials/{credential.Id}");
        }

        public void MergeCredentials(List<RawCredential> credentials, Guid combinationId)
        {
            _log.TraceMethod($"Credentials='{credentials}',CombinationId='{combinationId}'");
            // The combination id goes in the path and the whole list is the PUT body; the log line
            // interpolates the list object itself rather than its items.
            _httpConnector.Put($"/c4/sapi/v1/credentials/{combinationId}/merge", credentials);
        }

        public void UnmergeCredentials(Guid combinationId)
        {
            _log.TraceMethod($"CombinationId='{combinationId}'");
            // Only the combination id in the path carries the request; the body is an empty
            // string.
            _httpConnector.Put($"/c4/sapi/v1/credentials/{combinationId}/unmerge", "");
        }

        public Dictionary<Guid, string> GetEnabledCardTypes()
        {
            _log.TraceMethod("()");
            // Card types come back as a map from type id to a string, keyed by Guid.
            var result = _httpConnector.Get<Dictionary<Guid, string>>("/c4/sapi/v1/credentials/enabledcardtypes");
            return result;
        }

        public Dictionary<Guid, string> GetEnabledFingerprintTypes()
        {
            _log.TraceMethod("()");
            var result = _httpConnector.Get<Dictionary<Guid, string>>("/c4/sapi/v1/credentials/enabledfingerprinttypes");
            return result;
        }

        public List<RawCredential> GetCredentialsByCombinationId(Guid combinationId)
        {
            _log.TraceMethod($"CombinationId='{combinationId}'");
            var result = _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/credentials/{combinationId}/combination");
            return result;
        }

        public List<RawCredential> GetCredentialsByCombinationIdBasic(Guid combinationId)
        {
            _log.TraceMethod($"CombinationId='{combinationId}'");
            var result = _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/credentials/{combinationId}/combinationbasic");
            return result;
        }

        public List<Finger> GetFingers(Guid credentialId)
        {
            _log.TraceMethod($"CredentialId='{credentialId}'");
            // Fingers are fetched per credential id and returned as Finger objects rather than
            // RawCredential.
            return _httpConnector.Get<List<Finger>>($"/c4/sapi/v1/credentials/{credentialId}/fingers");

        }


        public List<RawCredential> GetRandomPins(int pinLength)
        {
            _log.TraceMethod($"PinLength='{pinLength}'");
            // The integer is formatted into the path, so a length of 6 requests
            // /c4/sapi/v1/credentials/6/randompins.
            return _httpConnector.Get<List<RawCredential>>($"/c4/sapi/v1/credentials/{pinLength}/randompins");
        }

        public bool CanCreateCredential(RawCredential credential)
        {
            _log.TraceMethod($"CredentialId='{credential.Id}'");
            // Posts the entity to the validate path and returns the boolean the connector
            // deserializes; it does not call Create.
            return _httpConnector.Post<bool>($"/c4/sapi/v1/credentials/validate", credential);
        }

        public Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> credentialIds)
        {
            _log.TraceMethod("()");
            // The body is a two-entry dictionary with the literal keys Prefixes and Ids, the same
            // shape DeviceRepository.LoadLazyData sends. The result maps each requested id to its
            // own dictionary of named values.
            return _httpConnector.Post<Dictionary<Guid, IDictionary<string, object>>>(
                "/c4/sapi/v1/credentials/loadlazydata",
                new Dictionary<string, object>
                {{"Prefixes", prefixes}, {"Ids", credentialIds}});
        }
    }
}
