/*
 * Gives thirteen permission kinds fixed identifiers, each held as a GUID-formatted const string.
 * C# copies const values into every caller at compile time, so code that is already built keeps
 * the old value until it is recompiled.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class PermissionTypeConst
    {
        /// <summary>
        /// Each value is uppercase hex in 8-4-4-4-12 groups, and the lines follow no alphabetical
        /// or numeric order.
        /// </summary>
        public const string Create = "AA1A094C-6267-4B72-A499-122788B4F714";
        public const string Read = "1B0D4DFD-77FA-4CB3-A7C5-CD6A84EC1B46";
        public const string Write = "A94BB81E-3C93-4947-9476-9967C8C145AC";
        public const string Delete = "7CE833FA-5EAF-4329-B4A5-8827AF7B0724";
        public const string ModifyPermissions = "0657DBF7-003C-4F68-A503-324652626823";
        public const string Assign = "4876A6AF-738F-4E3B-A0EA-C8DCEEE2ABB7";
        public const string AccessEntry = "FEE4A751-EF92-4B3A-AF77-2BFFC8E7E39F";
        public const string DefineAccessEntry = "03C72CB8-1FB5-49E4-B0E7-3B8A954136A6";
        public const string RemoteControl = "A401DF22-7783-4BCE-B45A-B2BB0A76AD3A";
        public const string CountAttendance = "A5850FAA-0E2A-4B51-ABE0-9CB32F9890CF";
        public const string ModifyState = "D5991688-26F0-476F-92B1-5BF96C99337A";
        public const string Privilege = "7E4D29EA-F0CE-497F-8FF2-03BD969B8204";
        public const string RemoteMonitor = "36ACE63D-BAE5-463D-A697-959DD117EF57";
    }
}
