/*
 * Permission store behind IConnector.Permissions: list, get by Id, create, update and delete, with
 * each write taking the whole Permission.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IPermissionRepository
    {
        List<Permission> GetAll();

        Permission GetPermission(Guid permissionId);

        void Create(Permission permission);

        void Update(Permission permission);

        void Delete(Permission permission);
    }
}
