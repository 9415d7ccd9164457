using System;

namespace Norvivia.C4.SimpleInterfaces
{
    /// <summary>
    /// A record that may sit under a parent of its own kind.
    /// </summary>
    public interface IHierarchyItem
    {
        Guid Id { get; }

        Guid? ParentId { get; }
    }
}
