/*
 * Names the seven weekdays plus Holiday and Weekend as GUID-formatted const strings.
 */
namespace Norvivia.C4.SDK.Enums
{
    /// <summary>
    /// This is the only public class among these, so other assemblies can compile against it. Those
    /// assemblies keep copies of the values, so changing one means rebuilding them.
    /// </summary>
    public static class TimeFrameDayConst
    {
        public const string Monday = "C3A03995-5C77-455E-93D3-8ACF6805B3EA";
        public const string Tuesday = "E28CA5CF-A147-44C4-8474-FA7A9F1E5655";
        public const string Wednesday = "92D231B2-0280-4C92-89B2-0F47E29E4297";
        public const string Thursday = "95DCC899-4D1B-4680-908D-7F88686A6359";
        public const string Friday = "D0768BF6-7420-4163-BCBC-B7FB02829B9A";
        public const string Saturday = "6D9E128D-6CCA-4A42-A541-E681086C4606";
        public const string Sunday = "FC52FC33-FB51-4067-8AFB-DEE46CCF9B3D";
        public const string Holiday = "5F109EB7-741E-4251-8D61-682D95C993E2";
        public const string Weekend = "86E4D936-4D65-4480-8054-BC611BA0E3A9";
    }
}
