/*
 * Holds thirty-six status category identifiers as GUID-formatted const strings in one static
 * class, so callers write a name instead of repeating the literal. The values are plain strings,
 * not Guid values, so any check against them is a string comparison, and its outcome depends on
 * case and format.
 */
namespace Norvivia.C4.SDK.Enums
{
    /// <summary>
    /// Normal and None also appear in the ticket priority or ticket state classes with different
    /// values, so a reference must keep its class name to get the intended one.
    /// </summary>
    internal static class StatusCategoryConst
    {
        /// <summary>
        /// Values are uppercase hex. Guid.ToString() produces lowercase, so comparing its output
        /// with these by ordinal equality fails unless the comparison ignores case or both sides
        /// are parsed to Guid.
        /// </summary>
        public const string ConfigurationFailure = "EB843B75-1E34-4588-96FD-12F00C4993C6";
        public const string Archived = "DE1F73A3-2133-4C09-9504-C0302263BFFF";
        public const string Disabled = "2658B14B-06B3-4D91-BBB7-E0DDE0C05689";
        public const string Unknown = "58390EDA-38BF-43A0-BA33-48CC1750B831";
        public const string Normal = "E00BBECE-F41D-4D4E-A2E0-70380D707440";
        public const string Bypass = "B9283265-C4C8-4677-867D-5B8AF6B79A68";
        public const string Lock = "EC859EA1-7279-4415-A0B7-C34B81EB7E94";
        public const string Arm = "A9B1C389-3D80-49C6-A02F-DAB30C9F4D8E";
        public const string DownloadingHistory = "4AF77E7D-90EC-4498-B3A1-3FD538492831";
        public const string UploadingIdentifiers = "5DED4AA3-6243-44B5-8E77-D28F74122F3D";
        public const string ArmedPartially = "CC38A50E-C3C3-421A-887D-A1E3C7AB3A3C";
        public const string Activated = "367B86C5-4B5D-4748-B2FC-7BA2F8514E70";
        public const string Connecting = "62A7DA7A-FCEA-4734-A6B5-1A72DBF374D1";
        public const string Alarm = "498FF28A-69D9-44D7-8564-A6A9A64873C4";
        public const string Rearm = "4ACE6778-8720-4004-99BA-4BF7B53CB9C4";
        public const string Tamper = "AA437E24-42EF-4C67-8B30-68F8654DDF4D";
        public const string Test = "187B5269-59A2-4692-9FC6-4D737104AA52";
        public const string Failure = "42E668F6-40BE-4D51-972D-F24F6AFBDBE3";
        public const string Starting = "858D47FF-B5E3-469D-96F5-9C16E3081E4A";
        public const string Disconnected = "72A463FD-8004-4196-A06C-F328F8DB7F42";
        public const string ProcessingCommand = "9DCFCD25-19CF-4282-BDED-215A2DA04B25";
        public const string ClientCommandMask = "C0E0149E-0CEE-4D22-AA32-4493E483B9CE";
        public const string Reconfigured = "026A99B8-5A06-4CCD-8B7D-A8B1ED5C57A6";
        public const string Running = "7FD491E7-93F3-41B1-8980-7A2B8D117AFA";
        public const string PreAlarm = "FF7F0447-DCD6-4F79-A67C-8D925C833479";
        public const string NetworkProblemDetected = "FC927F1A-0506-4F8A-B54E-79B7A6705EE9";
        public const string ChangingSecurityState = "EEB127DC-DC31-4A12-9EDB-6C09749FBDC7";
        public const string NotReadyToArm = "27546EE3-2E57-48E2-80F2-3A70DD8B57F9";
        public const string Indefinite = "863365F4-9A39-4353-A1D7-2F60C443B17D";
        /// <summary>
        /// None is itself a non-empty identifier, so a null or empty string never equals it.
        /// </summary>
        public const string None = "5F7542F8-2B07-405B-BD04-030A4B166AB5";
        public const string New = "98DB63CE-458C-48AC-9086-EAC044C8D381";
        public const string SignedIn = "10AAB5F9-9B5C-44E5-B38D-50034BB1E6D3";
        public const string OnPremise = "3C99441C-16BE-4732-A65D-B47F455E9045";
        public const string ImportEnabled = "11795807-51AD-4AD9-9873-2C47B84F7CFC";
        public const string ImportRunning = "BB30BA46-137C-4A03-B06F-AF97AC5020DE";
        public const string ImportFailed = "AE29E936-8539-475F-8906-5ACFCEF590A2";
    }
}
