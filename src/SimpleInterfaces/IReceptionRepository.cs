/*
 * Reception records behind IVisitorModuleRepository.Receptions: list, get by Id, create, update
 * and delete.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IReceptionRepository
    {
        List<RawReception> GetAll();

        RawReception Get(Guid receptionId);

        void Create(RawReception reception);

        void Update(RawReception reception);

        void Delete(RawReception reception);
    }
}
