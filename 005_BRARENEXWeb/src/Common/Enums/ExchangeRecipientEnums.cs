namespace BRARENEX.Web.Common.Enums
{
    /// <summary>The kinds of entry in an organization's Exchange log.</summary>
    public enum AppStatus
    {
        HyperVLog,
        HyperVLogError
    }

    /// <summary>The mail application's parts (its folders) and the methods the pages run on it.</summary>
    public enum EndpointResources
    {
        ContactFolder,
        MailBoxFolder,
        DistributionListFolder,
        CreateLogs,
        DeleteContactsFromMailEntities
    }

    /// <summary>The data-set methods of the mail application.</summary>
    public static class EnumUi
    {
        public enum DataSetMethods
        {
            GetContactUpns
        }
    }

    /// <summary>Exchange's RecipientTypeDetails values.</summary>
    public static class ExchangeRecipientTypesDetail
    {
        public const string MailUniversalDistributionGroup = "MailUniversalDistributionGroup";
    }

    /// <summary>How a recipient page reads the API's answer to a change.</summary>
    public enum ResultStatusCode
    {
        Success,
        ValidationError,
        Error
    }

    /// <summary>The kind of a message a page shows (StatusMessage.Type).</summary>
    public enum MessageType
    {
        Success,
        Error
    }
}
