/*
 * Checks that a three-level chain of regions, supplied leaf first, comes back from building and
 * sorting the hierarchy in root-to-leaf order with each region once.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Xunit;

namespace Norvivia.C4.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void ParentsComeBeforeChildrenEachOnce()
        {
            // The root's parent id is a fresh Guid that matches no region in the list.
            var root = new RawRegion { Id = Guid.NewGuid(), ParentId = Guid.NewGuid() };
            var middle = new RawRegion { Id = Guid.NewGuid(), ParentId = root.Id };
            var leaf = new RawRegion { Id = Guid.NewGuid(), ParentId = middle.Id };

            var sorted = Utils.SortHierarchyByParents(Utils.ListToHierarchy(new List<RawRegion> { leaf, middle, root }));

            Assert.Equal(new[] { root, middle, leaf }, sorted);
        }
    }
}
