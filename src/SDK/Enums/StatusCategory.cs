/*
 * Maps each status category name to a fixed Guid identifier. The identifiers are static readonly
 * fields of an internal class, so they are built once when the type is first touched and are
 * visible only inside this assembly. A status is recognized by Guid equality against these fields,
 * which compares all 128 bits. The hex text passed to the constructor is parsed without regard to
 * letter case, so the same identifier written in lower case elsewhere still matches.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class StatusCategory
    {
        public static readonly System.Guid ConfigurationFailure = new System.Guid("EB843B75-1E34-4588-96FD-12F00C4993C6");
        public static readonly System.Guid Archived = new System.Guid("DE1F73A3-2133-4C09-9504-C0302263BFFF");
        public static readonly System.Guid Disabled = new System.Guid("2658B14B-06B3-4D91-BBB7-E0DDE0C05689");
        /// <summary>
        /// Unknown and None further down hold different Guids, so an equality test against one
        /// never matches the other.
        /// </summary>
        public static readonly System.Guid Unknown = new System.Guid("58390EDA-38BF-43A0-BA33-48CC1750B831");
        /// <summary>
        /// Normal here has a different Guid from TicketPriority.Normal, and None below differs from
        /// TicketState.None, so identifiers from these classes are not interchangeable even where
        /// the names match.
        /// </summary>
        public static readonly System.Guid Normal = new System.Guid("E00BBECE-F41D-4D4E-A2E0-70380D707440");
        public static readonly System.Guid Bypass = new System.Guid("B9283265-C4C8-4677-867D-5B8AF6B79A68");
        public static readonly System.Guid Lock = new System.Guid("EC859EA1-7279-4415-A0B7-C34B81EB7E94");
        public static readonly System.Guid Arm = new System.Guid("A9B1C389-3D80-49C6-A02F-DAB30C9F4D8E");
        public static readonly System.Guid DownloadingHistory = new System.Guid("4AF77E7D-90EC-4498-B3A1-3FD538492831");
        public static readonly System.Guid UploadingIdentifiers = new System.Guid("5DED4AA3-6243-44B5-8E77-D28F74122F3D");
        public static readonly System.Guid ArmedPartially = new System.Guid("CC38A50E-C3C3-421A-887D-A1E3C7AB3A3C");
        public static readonly System.Guid Activated = new System.Guid("367B86C5-4B5D-4748-B2FC-7BA2F8514E70");
        public static readonly System.Guid Connecting = new System.Guid("62A7DA7A-FCEA-4734-A6B5-1A72DBF374D1");
        public static readonly System.Guid Alarm = new System.Guid("498FF28A-69D9-44D7-8564-A6A9A64873C4");
        public static readonly System.Guid Rearm = new System.Guid("4ACE6778-8720-4004-99BA-4BF7B53CB9C4");
        public static readonly System.Guid Tamper = new System.Guid("AA437E24-42EF-4C67-8B30-68F8654DDF4D");
        public static readonly System.Guid Test = new System.Guid("187B5269-59A2-4692-9FC6-4D737104AA52");
        public static readonly System.Guid Failure = new System.Guid("42E668F6-40BE-4D51-972D-F24F6AFBDBE3");
        public static readonly System.Guid Starting = new System.Guid("858D47FF-B5E3-469D-96F5-9C16E3081E4A");
        public static readonly System.Guid Disconnected = new System.Guid("72A463FD-8004-4196-A06C-F328F8DB7F42");
        public static readonly System.Guid ProcessingCommand = new System.Guid("9DCFCD25-19CF-4282-BDED-215A2DA04B25");
        public static readonly System.Guid ClientCommandMask = new System.Guid("C0E0149E-0CEE-4D22-AA32-4493E483B9CE");
        public static readonly System.Guid Reconfigured = new System.Guid("026A99B8-5A06-4CCD-8B7D-A8B1ED5C57A6");
        public static readonly System.Guid Running = new System.Guid("7FD491E7-93F3-41B1-8980-7A2B8D117AFA");
        public static readonly System.Guid PreAlarm = new System.Guid("FF7F0447-DCD6-4F79-A67C-8D925C833479");
        public static readonly System.Guid NetworkProblemDetected = new System.Guid("FC927F1A-0506-4F8A-B54E-79B7A6705EE9");
        public static readonly System.Guid ChangingSecurityState = new System.Guid("EEB127DC-DC31-4A12-9EDB-6C09749FBDC7");
        public static readonly System.Guid NotReadyToArm = new System.Guid("27546EE3-2E57-48E2-80F2-3A70DD8B57F9");
        public static readonly System.Guid Indefinite = new System.Guid("863365F4-9A39-4353-A1D7-2F60C443B17D");
        public static readonly System.Guid None = new System.Guid("5F7542F8-2B07-405B-BD04-030A4B166AB5");
        public static readonly System.Guid New = new System.Guid("98DB63CE-458C-48AC-9086-EAC044C8D381");
        public static readonly System.Guid SignedIn = new System.Guid("10AAB5F9-9B5C-44E5-B38D-50034BB1E6D3");
        public static readonly System.Guid OnPremise = new System.Guid("3C99441C-16BE-4732-A65D-B47F455E9045");
        /// <summary>
        /// The three import entries are unrelated Guids, not bit flags, so they cannot be combined
        /// into one value and each must be tested by its own equality check.
        /// </summary>
        public static readonly System.Guid ImportEnabled = new System.Guid("11795807-51AD-4AD9-9873-2C47B84F7CFC");
        public static readonly System.Guid ImportRunning = new System.Guid("BB30BA46-137C-4A03-B06F-AF97AC5020DE");
        public static readonly System.Guid ImportFailed = new System.Guid("AE29E936-8539-475F-8906-5ACFCEF590A2");
    }
}
