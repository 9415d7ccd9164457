/*
 * Gives each of the four ticket priority levels a fixed Guid; Guid comparison does not follow the
 * Silent-to-High order of the fields.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class TicketPriority
    {
        public static readonly System.Guid Silent = new System.Guid("5D211189-E71D-46BD-9F1D-9AB836FC11F1");
        public static readonly System.Guid Low = new System.Guid("CA3DBF32-4836-40CF-9C62-25FDB1BB2002");
        public static readonly System.Guid Normal = new System.Guid("E00CBA4D-3749-4C46-9AAE-96B7AF5F19C2");
        public static readonly System.Guid High = new System.Guid("43C86BCD-F9A1-4D93-A217-900D348AD041");
    }
}
