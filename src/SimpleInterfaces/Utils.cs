using System;
using System.Collections.Generic;
using System.Linq;

namespace Norvivia.C4.SimpleInterfaces
{
    public static class Utils
    {
        /// <summary>
        /// Groups the items by their parent within the list; an item whose parent is not in the
        /// list is a root, under the null key.
        /// </summary>
        public static ILookup<Guid?, T> ListToHierarchy<T>(List<T> items) where T : IHierarchyItem
        {
            var ids = new HashSet<Guid>(items.Select(item => item.Id));
            return items.ToLookup(item => item.ParentId.HasValue && item.ParentId != item.Id && ids.Contains(item.ParentId.Value) ? item.ParentId : null);
        }

        /// <summary>
        /// Gives every item once, level by level from the roots, so each parent comes before its
        /// children.
        /// </summary>
        public static List<T> SortHierarchyByParents<T>(ILookup<Guid?, T> hierarchy) where T : IHierarchyItem
        {
            var sorted = new List<T>();
            var pending = new Queue<T>(hierarchy[null]);
            while (pending.Count > 0)
            {
                var item = pending.Dequeue();
                sorted.Add(item);
                foreach (var child in hierarchy[item.Id])
                    pending.Enqueue(child);
            }
            return sorted;
        }
    }
}
