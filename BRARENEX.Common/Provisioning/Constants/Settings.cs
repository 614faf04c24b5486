// Messages of the SharePoint user actions, under scrambled names: each constant's value is its own name.
namespace BRARENEX.Common.Provisioning.Constants
{
    public static class Settings
    {
        /// <summary>
        /// Holds only const strings, so its members need no instance and can serve as attribute
        /// arguments or switch labels.
        /// </summary>
        public static class Static
        {
            /// <summary>
            /// Because nameof yields the identifier itself, renaming any constant here also changes
            /// its value, and any stored copy of the old text would stop matching.
            /// </summary>
            public const string SitenizGeçerliDeğil = nameof(SitenizGeçerliDeğil);
            public const string SilinenSitelereErişiminizYok = nameof(SilinenSitelereErişiminizYok);
            public const string AktiveEdilebilmesiİçinSitenizinAktifBillingKaydıOlmalıdır = nameof(AktiveEdilebilmesiİçinSitenizinAktifBillingKaydıOlmalıdır);
            public const string BuSitenizSilinmiş = nameof(BuSitenizSilinmiş);
            public const string YetkisizErişim = nameof(YetkisizErişim);
            public const string SitenizAktifBillingRecordiBulunmamaktadir = nameof(SitenizAktifBillingRecordiBulunmamaktadir);
            public const string BuKullaniciBulunamadi = nameof(BuKullaniciBulunamadi);
        }
    }
}
