namespace BRARENEX.Web.Constants.Global
{
    /// <summary>Names of the session items the pages keep; each value is its own name.</summary>
    public static class SessionKeys
    {
        public const string CurrentOrganizationId = "CurrentOrganizationId";
        public const string CurrentUserAccountId = "CurrentUserAccountId";
        public const string CurrentUserId = "CurrentUserId";
        public const string ControllerActionName = "ControllerActionName";
        public const string ExchangeMailEntityType = "ExchangeMailEntityType";
        public const string ManagerId = "ManagerId";
        public const string RoleName = "RoleName";
    }

    /// <summary>Names of the items a page hands to the next request (TempData).</summary>
    public static class TempDataKeys
    {
        public const string BulkDistributionListFileExtensionValidation = "BulkDistributionListFileExtensionValidation";
        public const string BulkDistributionListSave = "BulkDistributionListSave";
        public const string CheckBulkDistributionEmptyFile = "CheckBulkDistributionEmptyFile";
        public const string CheckBulkDistributionFeasibility = "CheckBulkDistributionFeasibility";
        public const string DistributionListAcceptedSenders = "DistributionListAcceptedSenders";
        public const string DistributionListRejectedSenders = "DistributionListRejectedSenders";
        public const string DistributionListSendOnBehalf = "DistributionListSendOnBehalf";
    }

    /// <summary>Names of the view data items the views read.</summary>
    public static class ViewDataKeys
    {
        public const string ActionResult = "ActionResult";
    }

    /// <summary>The shared views a page answers with.</summary>
    public static class PageTemplates
    {
        public const string List = "List";
    }

    /// <summary>Names of the query-string values the pages read.</summary>
    public static class QueryStringKeys
    {
        public const string Controller = "Controller";
        public const string OrganizationId = "OrganizationId";
    }

    /// <summary>The actions a page sends the browser on to.</summary>
    public static class MvcConstants
    {
        public const string ActionListMbxUsers = "ListMbxUsers";
        public const string ActionListRecipients = "ListRecipients";
    }

    /// <summary>Names of the columns a combo box lookup sorts, filters and returns.</summary>
    public static class ColumnKeys
    {
        public const string AccountTypeCode = "AccountTypeCode";
        public const string DistributionListId = "DistributionListId";
        public const string Name = "Name";
        public const string OrganizationId = "OrganizationId";
        public const string ResourceMailX500 = "ResourceMailX500";
        public const string ResourceName = "ResourceName";
        public const string RoomListWithNoOwner = "RoomListWithNoOwner";
        public const string RoomListWithOwners = "RoomListWithOwners";
    }

    /// <summary>The texts of the Exchange log entries the pages write.</summary>
    public static class AppConstants
    {
        public const string DeleteMethodCreated = "DeleteMethodCreated";
        public const string ExchangeUpdated = "ExchangeUpdated";
        public const string FailedToCreateExchangeMethod = "FailedToCreateExchangeMethod";
        public const string FailedToDeleteExchangeMethod = "FailedToDeleteExchangeMethod";
        public const string FailedToReadExchangeMethod = "FailedToReadExchangeMethod";
        public const string FailedToUpdateExchange = "FailedToUpdateExchange";
        public const string NewMethodCreated = "NewMethodCreated";
        public const string ReadMethodCreated = "ReadMethodCreated";
    }

    /// <summary>Exchange recipient types, as Exchange names them.</summary>
    public static class RecipientTypesConst
    {
        public const string MailContact = "MailContact";
        public const string MailUniversalDistributionGroup = "MailUniversalDistributionGroup";
        public const string MailUniversalSecurityGroup = "MailUniversalSecurityGroup";
        public const string MailUser = "MailUser";
        public const string RoomMailbox = "RoomMailbox";
        public const string UserMailbox = "UserMailbox";
    }

    /// <summary>The recipient pickers' choices (which recipients a picker lists).</summary>
    public static class RecipientConst
    {
        public const string AllRecipients = "AllRecipients";
        public const string DgInstanceMerdian = "DgInstanceMerdian";
        public const string DistributionGroups = "DistributionGroups";
        public const string DistributionListGroupManager = "DistributionListGroupManager";
        public const string DistributionListGroupMember = "DistributionListGroupMember";
        public const string DistributionListManager = "DistributionListManager";
        public const string EquipmentInstanceMerdian = "EquipmentInstanceMerdian";
        public const string EquipmentMailboxes = "EquipmentMailboxes";
        public const string Groups = "Groups";
        public const string MailOnlyRecipients = "MailOnlyRecipients";
        public const string TeamInstanceMerdian = "TeamInstanceMerdian";
        public const string UserMailboxes = "UserMailboxes";
    }

    /// <summary>Names of the roles the pages compare the signed-in user's role with.</summary>
    public static class RoleTypeConstants
    {
        public const string AccountManager = "AccountManager";
        public const string GroupMailManagementRole = "GroupMailManagementRole";
        public const string ITGroupMember = "ITGroupMember";
    }
}
