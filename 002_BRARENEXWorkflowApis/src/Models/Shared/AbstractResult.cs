/*
 * Holds shared result and permission types. These are the status enum and AbstractResult that
 * report a transaction's outcome, the category strings the actions check, and message keys whose
 * values are their own names.
 */
namespace BRARENEX.Workflow.Apis
{
    public enum ResponseStatus
    {
        Success,
        Error
    }

    /// <summary>The outcome of a transaction: its status, message and what it made.</summary>
    public class AbstractResult
    {
        /// <summary>
        /// Success is 0, so a new AbstractResult, whose enum field defaults to 0, reads Success
        /// until ResponseStatus is set.
        /// </summary>
        public ResponseStatus ResponseStatus { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Output is typed object, so it can hold any value, and a reader must cast it to the type
        /// it expects.
        /// </summary>
        public object Output { get; set; }
    }

    /// <summary>The permission categories that the actions check, by area.</summary>
    public static class Actions
    {
        public static class SharePoint
        {
            /// <summary>
            /// Both constants hold the area name itself, so a check made with either compares
            /// against the same string.
            /// </summary>
            public const string SiteManageUser = "SharePoint";
            public const string SiteReadUser = "SharePoint";
        }

        public static class Organization
        {
            /// <summary>
            /// As with SharePoint, both constants hold the same area name.
            /// </summary>
            public const string OrgSiteManageUser = "Organization";
            public const string OrgSiteReadUser = "Organization";
        }
    }

    /// <summary>Messages of the actions, under scrambled names: each constant's value is its own name.</summary>
    public static class Settings
    {
        public static class Static
        {
            /// <summary>
            /// nameof makes each value the identifier's own text, so renaming a constant also
            /// changes the string it holds and anything compared against that string.
            /// </summary>
            public const string GorSadece0x28BilgileriniGüncelleyebilirs0x29 = nameof(GorSadece0x28BilgileriniGüncelleyebilirs0x29);
            public const string GüncellemeİzniniziBulunmamaktadır = nameof(GüncellemeİzniniziBulunmamaktadır);
            public const string _10101_IdsineSahipSharePointKullanıcıBulunmamaktadır = nameof(_10101_IdsineSahipSharePointKullanıcıBulunmamaktadır);
            public const string BuİşleminYapılmasıİçinYetkinizBulunmamaktadır = nameof(BuİşleminYapılmasıİçinYetkinizBulunmamaktadır);
            public const string Aktif45datSitenin0xC356OnayAlınmadan0xC3254AtılamazLütfenSitePolicyÖzellneBakınız = nameof(Aktif45datSitenin0xC356OnayAlınmadan0xC3254AtılamazLütfenSitePolicyÖzellneBakınız);
            public const string KullanıcıSharePointUserIDli0x27 = nameof(KullanıcıSharePointUserIDli0x27);
            public const string _0x27sibaşarıylasilindi = nameof(_0x27sibaşarıylasilindi);
            public const string _0x27SharePointUserIDli45datKullanıcıSilinemedi = nameof(_0x27SharePointUserIDli45datKullanıcıSilinemedi);
            public const string _10102_SahipTegeriGuncellenemez = nameof(_10102_SahipTegeriGuncellenemez);
        }
    }
}
