/*
 * Its Id and optional ParentId let Utils.ListToHierarchy group devices by parent.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawDevice : IHierarchyItem
    {
        public Guid Id { get; set; }

        public Guid? ParentId { get; set; }
    }
}
