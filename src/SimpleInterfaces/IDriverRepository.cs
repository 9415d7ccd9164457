/*
 * One read: the SimpleDriver list for a driver manager Id.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IDriverRepository
    {
        List<SimpleDriver> LoadDrivers(Guid driverManagerId);
    }
}
