/*
 * Gives each of the three ticket states a fixed Guid, built once at type initialization and
 * compared by value.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class TicketState
    {
        public static readonly System.Guid None = new System.Guid("6E20F05A-CF97-4AAF-A55F-284147F8768D");
        public static readonly System.Guid Acked = new System.Guid("D438FAF2-022A-4332-8E86-A0DBC84BC98C");
        public static readonly System.Guid Finished = new System.Guid("00D8315B-8B12-4BDE-85EB-4826F4322B8B");
    }
}
