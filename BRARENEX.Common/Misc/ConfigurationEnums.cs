using System.ComponentModel;

namespace BRARENEX.Common.Enums
{
    /// <summary>The inputs a setting is edited with.</summary>
    public enum ControlTypes
    {
        [Description("TextBox")] TextBox,
        [Description("Password")] Password,
        [Description("CheckBox")] CheckBox
    }

    /// <summary>The second sign-in factor: a code by SMS or by e-mail.</summary>
    public enum UserAuthentication
    {
        SMS = 1,
        Email = 2
    }

    public enum EventNotificationsSettingsRequestTypeEnum
    {
        Get,
        Set
    }

    /// <summary>The events a module notification is sent for, by code (the code names none).</summary>
    public enum EventCodes
    {
    }
}
