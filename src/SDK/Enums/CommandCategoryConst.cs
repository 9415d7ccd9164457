/*
 * Maps each command category name to a fixed GUID-formatted string, so code can refer to a
 * category by name instead of by its identifier. The values are plain strings, not Guid values, so
 * whether two of them match depends on how the caller compares them: Guid parsing ignores letter
 * case, while ordinal string equality does not. As const fields, the values are copied into each
 * place that uses them when that code is compiled, so changing one needs the referring code
 * rebuilt.
 */
namespace Norvivia.C4.SDK.Enums
{
    internal static class CommandCategoryConst
    {
        public const string SetMultipleDataValues = "1f8b51c5-1d5f-4455-b3fd-96696257558a";
        /// <summary>
        /// On and off forms are separate categories with unrelated identifiers, so switching a
        /// command's direction means choosing the other constant; nothing here derives one from the
        /// other, and the same holds for the other on/off pairs below.
        /// </summary>
        public const string AudioOff = "334b0014-e9cb-41ab-88e7-a4ecdc4f4bf9";
        public const string AudioOn = "5f235aac-5c2f-4c91-8f01-b11caf6edeae";
        /// <summary>
        /// The timed bypass is its own category, distinct from BypassOn and BypassOff further down;
        /// a timed bypass needs this value, not one of the plain ones.
        /// </summary>
        public const string BypassTimed = "fee2cb75-d3e5-4a98-a197-f3b48d4ad90e";
        public const string CaptureVideoPicture = "0fb19a81-dd63-4c56-b98d-98aec215a8da";
        public const string ExecuteMacro = "491652f2-0e58-4c81-83cd-c3ac1687d530";
        public const string Mute = "c8a745f4-6b3a-4a57-b85a-8e3786a0b0b8";
        public const string Disable = "455c8104-74c2-43fe-a8b2-3e53e21f5ce0";
        public const string Enable = "9d4f5e16-5aa7-4f06-867b-f7a8533d24d3";
        public const string SyncData = "07035025-3b52-4c7a-be4b-5810bf367a4d";
        public const string Toggle = "bd501c0c-c077-4e71-841b-c92ad2e71ae0";
        /// <summary>
        /// OpenTimed stands beside Open and OpenPermanent as a third, separate opening category.
        /// </summary>
        public const string OpenTimed = "2e39c6ea-9ae3-4645-a574-c996ec60ca2c";
        public const string CleanUploadMemory = "b11583a2-6c11-4a10-9cc7-9917361c2d2f";
        public const string ActivatePreset = "a735fa88-5da6-412e-aae9-bb38a72b9ff3";
        /// <summary>
        /// ArmForced and Arm are two different identifiers; code that checks for arming must test
        /// both values if it means to accept either.
        /// </summary>
        public const string ArmForced = "b68c628f-0a31-4b80-9662-8acfde5ae5c6";
        public const string Block = "52b46960-40cf-4593-a55b-f9ee3f88833f";
        public const string CallVoip = "0819cdc4-7a39-4d63-8064-a7e00c01876b";
        public const string DeviceOnPermanent = "ea8a7ba3-bc87-4c5b-9b7a-27db2162cba1";
        /// <summary>
        /// The fire protection, routing and sounders delays each come as an off/on pair of separate
        /// values.
        /// </summary>
        public const string FireProtectionDelayOff = "1b0ef5f4-8694-436d-aa4b-107eae06d4fa";
        public const string FireProtectionDelayOn = "86bc487e-7a04-45d1-917a-767b02c34de8";
        public const string FireRoutingDelayOff = "91fca185-1ba5-42fb-8c8a-4f579652a690";
        public const string FireRoutingDelayOn = "8a230d47-3cc6-4201-bc50-90f20028ddaf";
        public const string FireSoundersDelayOff = "2f0616f5-7481-4610-89c6-fba1a57ea594";
        public const string FireSoundersDelayOn = "62e5aad9-8761-496f-86f4-69d8028feeb6";
        public const string PtzMove = "8c351d8c-4605-4f05-9f6e-587e5d90909e";
        public const string ReactivateSounder = "34ed4743-9cfd-42ae-be07-7be0e67c22c0";
        public const string SwitchToDayMode = "920f209b-5f11-4b94-a3fc-161f5259d702";
        public const string SwitchToNightMode = "f43ab7cd-ceed-49e3-b47a-ae4a325684f9";
        public const string SwitchToT2Time = "e0d07ee0-8cd0-4ead-bb58-7a21e5ae27b6";
        public const string Unblock = "a1fe2d61-f126-4b5b-891f-20092f8e1e17";
        public const string StorePreset = "11a776cf-8bd2-4a95-8c99-79383a18e9fd";
        public const string ReuploadPanel = "e5b4120d-39b5-4296-83d2-c46858c1b455";
        public const string SaveRecordedStream = "7cb26682-e204-4173-9946-dc86b1132e2a";
        public const string ShowRecordedVideoStream = "a1fba1ca-9edb-4b8c-93c3-e60704d55b30";
        public const string ShowLiveVideoStream = "074ee968-bbc0-4694-a285-fd5b61994ac6";
        public const string ShowOn = "31dff7e5-c92d-48e9-920a-da3230b3621c";
        /// <summary>
        /// Starting and stopping a driver are two separate categories rather than one value with a
        /// flag.
        /// </summary>
        public const string StartDriver = "ee4741a1-9976-4b33-8bdf-0dad15d76e6a";
        public const string StopDriver = "4fa3452c-680d-441e-bd88-3510e6ba949a";
        public const string Arm = "d97e962b-4a70-4eca-8ccd-01795a9f5ddf";
        public const string BypassOff = "ab94610f-6824-490c-8e39-14a565825376";
        public const string BypassOn = "50e35fbb-c5f9-4d75-a2cf-37c79dfe0ceb";
        public const string Close = "75be9604-a73d-4c00-9d05-5964392ec9c3";
        public const string DeviceOff = "9c0c21dd-68b0-4722-ae6b-f98e7df39be1";
        public const string DeviceOn = "c687c133-692c-4767-93f3-bc7e7c85619c";
        public const string Disarm = "214368fb-1e7d-4a88-9f1f-1de44e4d4fe0";
        public const string FinishTest = "0c07174d-fe89-465f-9cb5-bbc32d738abe";
        public const string Lock = "e85a10cd-46f7-4022-bd96-d38e15db3e1c";
        public const string MuteBuzzer = "74a51f35-d668-4d77-9039-02d2b13bff89";
        public const string MuteSounder = "01c754fc-3014-4fae-8950-93cf35d6eb9f";
        public const string Open = "c73239f1-ee2a-458d-96b0-d253c85fd164";
        public const string OpenPermanent = "3a201949-b6eb-447b-aedc-a91358f194b3";
        public const string Reset = "f43c79d9-8dd5-46e8-aaad-6e4bc3b4d8a3";
        public const string SendBinaryData = "f774ac9f-1bfb-4810-a369-f23b0715f55d";
        public const string Test = "cbf63c59-7da3-4824-9d4b-0793cbfdab75";
        public const string Unlock = "c4c32620-e28a-4a78-8eb4-8b657fe7222a";
        public const string UploadPanelChanges = "74c7a219-a969-438c-8101-223c89f4c993";
        /// <summary>
        /// This is the only value in the class written in upper-case hex; a case-sensitive string
        /// comparison against the lower-case text of the same GUID, such as Guid.ToString() output,
        /// would not match, while comparing parsed Guid values would.
        /// </summary>
        public const string CommandConfirmed = "0A9E84DE-C758-4D56-89C9-44FC360F37F9";
    }
}
