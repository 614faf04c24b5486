namespace BRARENEX.DAL.Enums
{
    /// <summary>The kinds of mail record an ExchangeMail row keeps.</summary>
    public enum ExchnageMailTypes
    {
        Mailbox = 1,
        DistributionList = 2,
        MailContact = 3
    }
}
