/*
 * Names three ticket states as GUID-formatted const strings; None here differs in value from
 * StatusCategoryConst.None.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class TicketStateConst
    {
        public const string None = "6E20F05A-CF97-4AAF-A55F-284147F8768D";
        public const string Acked = "D438FAF2-022A-4332-8E86-A0DBC84BC98C";
        public const string Finished = "00D8315B-8B12-4BDE-85EB-4826F4322B8B";
    }
}
