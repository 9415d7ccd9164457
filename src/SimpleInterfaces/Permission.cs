using System;

namespace Norvivia.C4.SimpleInterfaces
{
    public class Permission
    {
        public Guid Id { get; set; }

        /// <summary>
        /// One of the codes in Norvivia.C4.SDK.Enums.PermissionType.
        /// </summary>
        public Guid PermissionType { get; set; }
    }
}
