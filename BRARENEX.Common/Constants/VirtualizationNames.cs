namespace BRARENEX.Common.Constants
{
    /// <summary>The controller names that [Audit] records.</summary>
    public static partial class ControllerName
    {
        public const string VLANs = "VLANs";
    }

    /// <summary>The action names that [Audit] records.</summary>
    public static partial class ActionName
    {
        public const string AddVLAN = "AddVLAN";
        public const string UpdateVLAN = "UpdateVLAN";
        public const string DeleteVLAN = "DeleteVLAN";
    }

    /// <summary>What a caller asks to do with another user's records.</summary>
    public enum SecurityActions
    {
        ViewUserRecord
    }
}
