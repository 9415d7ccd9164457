/*
 * Credential store behind IConnector.Credentials. Six reads come in plain and Basic pairs over the
 * same key: all, by Id, by category Id, by holder Id, unassigned cards, and by combination Id.
 * MergeCredentials and UnmergeCredentials work on a combination Id, the same key
 * GetCredentialsByCombinationId reads.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface ICredentialRepository
    {
        List<RawCredential> GetAll();

        List<RawCredential> GetAllBasic();

        RawCredential GetById(Guid id);

        RawCredential GetByIdBasic(Guid id);

        List<RawCredential> GetByCategory(Guid credentialCategoryId);

        List<RawCredential> GetByCategoryBasic(Guid credentialCategoryId);

        List<RawCredential> GetByHolder(Guid holderId);

        List<RawCredential> GetByHolderBasic(Guid holderId);

        List<RawCredential> GetUnassignedCards();

        List<RawCredential> GetUnassignedCardsBasic();

        void Create(RawCredential credential);

        void Update(RawCredential credential);

        void Delete(RawCredential credential);

        void MergeCredentials(List<RawCredential> credentials, Guid combinationId);

        void UnmergeCredentials(Guid combinationId);

        Dictionary<Guid, string> GetEnabledCardTypes();

        Dictionary<Guid, string> GetEnabledFingerprintTypes();

        List<RawCredential> GetCredentialsByCombinationId(Guid combinationId);

        List<RawCredential> GetCredentialsByCombinationIdBasic(Guid combinationId);

        List<Finger> GetFingers(Guid credentialId);

        List<RawCredential> GetRandomPins(int pinLength);

        bool CanCreateCredential(RawCredential credential);

        /// <summary>
        /// The result is keyed by credential Id, and each value maps string names to objects.
        /// </summary>
        Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> credentialIds);
    }
}
