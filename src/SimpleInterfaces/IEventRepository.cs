/*
 * Events behind IConnector.Event: list, get by Id, get the parents or children of an Id, and
 * create; there is no update or delete.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IEventRepository
    {
        List<RawEvent> GetAll();

        RawEvent Get(Guid id);

        List<RawEvent> GetParents(Guid id);

        List<RawEvent> GetChildren(Guid id);

        void Create(RawEvent simpleEvent);
    }
}
