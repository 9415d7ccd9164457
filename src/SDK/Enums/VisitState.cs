/*
 * Gives each of the four visit states a fixed Guid; lower-case hex parses the same as upper case,
 * so letter case never affects equality.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class VisitState
    {
        public static readonly System.Guid Active = new System.Guid("f8261e23-573b-4610-827b-69384ce4536b");
        public static readonly System.Guid Closed = new System.Guid("62e963ca-f9c3-42f6-ac6d-1924104ea95e");
        public static readonly System.Guid Canceled = new System.Guid("bceb7b53-66d2-46e6-ab44-90eb8dfc986a");
        public static readonly System.Guid Planned = new System.Guid("3e505768-19b6-4af4-a59c-a2dd024da7ae");
    }
}
