namespace BRARENEX.Web.Common.Enums
{
    /// <summary>What a user did on a Skype user, as the panel's notifications tell it.</summary>
    public enum UserAction
    {
        AddCsUserForwardForSkypeUser,
        AddCsUserDelegateForSkypeUser
    }

    /// <summary>How far the action went.</summary>
    public enum UserActionStatus
    {
        Processing,
        Failure
    }
}
