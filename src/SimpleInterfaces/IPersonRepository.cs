/*
 * Person store behind IConnector.Persons. Four reads come in plain and Basic forms: all persons, a
 * subtree under a root Id, one person by Id, and the Obsolete current-user read. RawPerson carries
 * Id and ParentId, so results fit Utils.ListToHierarchy. ImportPerson takes a whole list, which
 * the example fills child before parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IPersonRepository
    {
        List<RawPerson> LoadPersons();

        List<RawPerson> LoadPersonsBasic();

        List<RawPerson> LoadPersonsSubtree(Guid subtreeRootId);

        List<RawPerson> LoadPersonsSubtreeBasic(Guid subtreeRootId);

        RawPerson GetPerson(Guid personId);

        RawPerson GetPersonBasic(Guid personId);

        [Obsolete]
        RawPerson GetCurrentLoggedUser();

        [Obsolete]
        RawPerson GetCurrentLoggedUserBasic();

        RawPerson IdentifyByPhoto(byte[] photoDataBytes);

        List<RawCredential> GetCredentials(Guid personId);

        List<RawPerson> FilterPerson(Guid filterId);

        List<RawPerson> FilterPerson(string filter);

        /// <summary>
        /// Unlike the two FilterPerson overloads, this one also takes named arguments.
        /// </summary>
        List<RawPerson> FilterPersons(Guid filterId, Dictionary<string, object> arguments);

        void CreatePerson(RawPerson person);

        void UpdatePerson(RawPerson person);

        void ImportPerson(List<RawPerson> persons);

        void DeletePerson(RawPerson person);

        void ArchivePerson(RawPerson person);

        void RestorePerson(RawPerson person);

        Stream GetDocumentById(Guid docId);

        Dictionary<Guid, IDictionary<string, object>> LoadLazyData(List<string> prefixes, List<Guid> personIds);
    }
}
