/*
 * Its Id and optional ParentId let Utils.ListToHierarchy group persons by parent.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawPerson : IHierarchyItem
    {
        public Guid Id { get; set; }

        public Guid? ParentId { get; set; }
    }
}
