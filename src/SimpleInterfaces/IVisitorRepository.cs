/*
 * Visitor records behind IVisitorModuleRepository.Visitors: list, get, create, update and delete,
 * plus a document fetched by Id as a Stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IVisitorRepository
    {
        List<RawVisitor> GetAll();

        RawVisitor Get(Guid visitorId);

        void Create(RawVisitor visitor);

        void Update(RawVisitor visitor);

        void Delete(RawVisitor visitor);

        Stream GetDocumentById(Guid docId);
    }
}
