/*
 * Enterprise store behind IConnector.Enterprise, with load, get, update, import, delete, archive
 * and restore. Unlike CreateDevice or CreatePerson, CreateEnterprise returns a list of
 * enterprises.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IEnterpriseRepository
    {
        List<RawEnterprise> LoadEnterprises();

        RawEnterprise GetEnterprise(Guid enterpriseId);

        List<RawEnterprise> CreateEnterprise(RawEnterprise enterprise);

        void UpdateEnterprise(RawEnterprise enterprise);

        void ImportEnterprise(List<RawEnterprise> enterprises);

        void DeleteEnterprise(RawEnterprise enterprise);

        void ArchiveEnterprise(RawEnterprise enterprise);

        void RestoreEnterprise(RawEnterprise enterprise);
    }
}
