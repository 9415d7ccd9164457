/*
 * Names four ticket priority levels as GUID-formatted const strings; comparing the strings gives
 * no priority ranking.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class TicketPriorityConst
    {
        public const string Silent = "5D211189-E71D-46BD-9F1D-9AB836FC11F1";
        public const string Low = "CA3DBF32-4836-40CF-9C62-25FDB1BB2002";
        public const string Normal = "E00CBA4D-3749-4C46-9AAE-96B7AF5F19C2";
        public const string High = "43C86BCD-F9A1-4D93-A217-900D348AD041";
    }
}
