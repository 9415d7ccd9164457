/*
 * Visits behind IVisitorModuleRepository.Visits: list, get, create, update and delete. Visits can
 * also be listed by reception Id, with or without a visit state. The store also gives one visit's
 * credentials and returns documents as Streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IVisitRepository
    {
        List<RawVisit> GetAll();

        List<RawVisit> GetAll(Guid receptionId, Guid visitState);

        RawVisit GetVisit(Guid visitId);

        List<RawVisit> Filter(Guid receptionId);

        void Create(RawVisit visit);

        void Update(RawVisit visit);

        void Delete(RawVisit visit);

        List<RawCredential> GetCredentials(Guid visitId);

        Stream GetDocumentById(Guid docId);
    }
}
