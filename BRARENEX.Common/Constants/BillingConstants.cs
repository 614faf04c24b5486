namespace BRARENEX.Common.Constants
{
    /// <summary>How a payment is made (OTH: otherwise).</summary>
    public enum PaymentMethod
    {
        CARD,
        CHQ,
        TRF,
        OTH
    }

    /// <summary>What a payment of an order is: a first or second confirmation, or a coupon.</summary>
    public enum PaymentTypeId
    {
        FirstOrderConfirmation = 1,
        SecondOrderConfirmation,
        Coupon
    }

    /// <summary>What a user does to an item (ItemHelpers checks it).</summary>
    public enum UserActions
    {
        Read,
        Update,
        Delete
    }

    /// <summary>Whom a mail's values are about.</summary>
    public enum AttributeType
    {
        Indivitual,
        Collective
    }

    /// <summary>Names of the e-mail templates the billing routes send.</summary>
    public static class EmailTemplates
    {
        public const string PlanPurchased = "PlanPurchased";
        public const string SubUserPlanPurchased = "SubUserPlanPurchased";
    }

    /// <summary>Names of the permission categories the billing routes check.</summary>
    public static class Permissions
    {
        public const string MakePayment = "MakePayment";
        public const string InstallAutomatedSsl = "InstallAutomatedSsl";
    }
}
