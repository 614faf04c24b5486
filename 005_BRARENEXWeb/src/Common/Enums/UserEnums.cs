namespace BRARENEX.Web.Common.Enums
{
    /// <summary>
    /// The outcomes the users pages tell apart. A refusal of the API keeps its status code
    /// (UsernameAlreadyInUse is the API's 409, RequestRefused its 400); the others are the pages' own checks.
    /// </summary>
    public enum ModelDataValidation
    {
        TelNumberType_Mandatory = 1001,
        MblTelNumberType_Mandatory = 1002,
        LeasedUserMandatory = 1003,
        EndUserMandatory = 1004,
        QuotaLimitReached = 1005,
        LoginUserName_InvalidCharacters = 1006,
        DefaultBillingProfileConstraint = 1007,
        BillingMandatory = 1008,
        Pending = 1009,
        AuthorizationAccessFailed = 1010,
        RequestRefused = 400,
        NotFound = 404,
        UsernameAlreadyInUse = 409
    }

    public enum ErrorNumber
    {
        UserName = 1101,
        ResourceQuotaExceeded = 1102,
        StaffUserLimitExceeded = 1103
    }

    public enum Errors
    {
        RoleAssigned = 1201,
        Password = 1202,
        ConfirmPassword = 1203,
        FaildOwnership = 1204,
        AddressMatch = 1205
    }

    /// <summary>The fields of a customer that a check may make mandatory.</summary>
    public enum EnumCustomerParameters
    {
        PasswordMandatoryForProfileCustomer = 1,
        BusinessNameMandatory,
        AddressMandatory,
        Zip5Mandatory,
        CountryMandatory,
        StateMandatory,
        CityMandatory,
        BillingFirstNameMandatory,
        BillingLastNameMandatory,
        EnterEmailTypeSelectionMandatory,
        GenderSelectionMandatory
    }

    public enum EnumCustomer
    {
        SubAdmin = 2
    }

    public enum EmailWorkFlowConfig
    {
        ConfirmThirdPartyAction = 1,
        CancelThirdPartyAction = 2
    }

    public enum EnumEmailWorkFlowConfig
    {
        ConfirmThirdPartyAction = 1,
        CancelThirdPartyAction = 2,
        SendPasswordToUser = 3
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }

    public enum ResourceType
    {
        MailQuota,
        Mailbox,
        SharepointStorage,
        Lync,
        SharePoint
    }
}
