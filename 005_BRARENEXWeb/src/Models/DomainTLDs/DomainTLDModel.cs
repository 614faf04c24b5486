/*
 * Describes one top-level domain offered by a registrar: its name, registration, renewal and
 * transfer prices with per-year price lists, and the EPP connection and certificate settings for
 * reaching the registry. Validation messages come from the "add-tld" captions, and the four EPP
 * fields become required only for one registrar value. Display properties format prices as text,
 * and Id and DomainTLDId are other names for TLDId, so the same object binds under each name.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Common;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.DomainTLDs
{
    public class DomainTLDModel : TemplateModel
    {
        private CaptionDelegate T
        { get; set; }

        public DomainTLDModel()
        {
            T = I().CreateCaptionProvider(this);
        }

        public int TLDId
        { get; set; }

        public int UserId
        { get; set; }

        public int DomainRegId
        { get; set; }

        [LocalizedRequired("add-tld", "JS1")]
        public string TLDName
        { get; set; }

        public string DomainRegistrar
        { get; set; }

        public double Price
        { get; set; }

        public double RenewalPrice
        { get; set; }

        [LocalizedRequired("add-tld", "JS4")]
        public double TransferPrice
        { get; set; }

        public IList<DomainTLDPriceModel> TLDPrices
        { get; set; }

        public IList<DomainTLDPriceModel> TLDRenewalPrices
        { get; set; }

        /// <summary>
        /// Required only when DomainRegistrar equals "ZA Registry"; for any other registrar the EPP
        /// URL, port, user name and password may be left empty.
        /// </summary>
        [RequiredIf("DomainRegistrar", BRARENEX.Web.Attributes.Validation.Enums.Operator.EqualTo, "ZA Registry", "add-tld", "JS5")]
        public string EppServerUrl
        { get; set; }

        [RequiredIf("DomainRegistrar", BRARENEX.Web.Attributes.Validation.Enums.Operator.EqualTo, "ZA Registry", "add-tld", "JS6")]
        public string EppServerPort
        { get; set; }

        [RequiredIf("DomainRegistrar", BRARENEX.Web.Attributes.Validation.Enums.Operator.EqualTo, "ZA Registry", "add-tld", "JS7")]
        public string UserName
        { get; set; }

        [RequiredIf("DomainRegistrar", BRARENEX.Web.Attributes.Validation.Enums.Operator.EqualTo, "ZA Registry", "add-tld", "JS8")]
        public string Password
        { get; set; }

        public int PriceYear
        { get; set; }

        public int RenewalPriceYear
        { get; set; }

        /// <summary>
        /// Price of -1 means not offered and shows "Unavailable". Otherwise the value is formatted
        /// with "N2", so 12.75 displays as "12.75" (digit grouping follows the
        /// current culture).
        /// </summary>
        public string PriceToDisplay
        { get { return Price == -1 ? "Unavailable" : System.Convert.ToDecimal(Price).ToString("N2"); } }

        /// <summary>
        /// Same -1 rule as PriceToDisplay; Convert.ToDecimal throws OverflowException for NaN,
        /// infinity or values beyond decimal's range.
        /// </summary>
        public string RenewalPriceToDisplay
        { get { return RenewalPrice == -1 ? "Unavailable" : System.Convert.ToDecimal(RenewalPrice).ToString("N2"); } }

        public string TransferPriceToDisplay
        { get { return TransferPrice == -1 ? "Unavailable" : System.Convert.ToDecimal(TransferPrice).ToString("N2"); } }

        public bool SslEncryption
        { get; set; } = true;

        public string FileName
        { get; set; }

        [LocalizedRequired("add-tld", "JS9")]
        public string CertificatePassword
        { get; set; }

        /// <summary>The TLD's id and name as the API gives them (Id, TLDName).</summary>
        public int Id { get => TLDId; set => TLDId = value; }

        /// <summary>
        /// Reads and writes TLDId, so setting Id = 7 makes TLDId and DomainTLDId 7 as well.
        /// </summary>
        public int DomainTLDId { get => TLDId; set => TLDId = value; }

        public string ExtendedAttribute1 => TLDName;

        public List<DomainTLDPriceModel> Prices { get; set; }

        /// <summary>
        /// Uses the first entry in Prices with IsRenewPrice false; if Prices is null or holds only
        /// renewal entries, falls back to Price. TLDPrices is not consulted. Example: Prices
        /// [renewal 15, registration 10] gives 10.
        /// </summary>
        public double RegistrationPrice => Prices?.Find(p => !p.IsRenewPrice)?.Price ?? Price;

        public double RegistrationTax => 0;

        /// <summary>
        /// Tax is fixed at 0, so this always equals RegistrationPrice.
        /// </summary>
        public double RegistrationPriceWithTax => RegistrationPrice + RegistrationTax;
    }
}
