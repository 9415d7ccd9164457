/*
 * Names four visit states as lowercase GUID-formatted const strings, unlike the uppercase values
 * in the sibling classes; case-sensitive comparisons see the difference.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class VisitStateConst
    {
        public const string Active = "f8261e23-573b-4610-827b-69384ce4536b";
        public const string Closed = "62e963ca-f9c3-42f6-ac6d-1924104ea95e";
        public const string Canceled = "bceb7b53-66d2-46e6-ab44-90eb8dfc986a";
        public const string Planned = "3e505768-19b6-4af4-a59c-a2dd024da7ae";
    }
}
