namespace BRARENEX.Web.Models.BillingConfig
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web;
    using System.Web.Mvc;

    using BRARENEX.Web.Attributes.Validation;
    using static BRARENEX.Web.Common.Localizer;
    using BRARENEX.Web.Models.Shared;
    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    /// <summary>
    /// Tax rule model
    /// </summary>
    public class TaxRuleModel : TemplateModel
    {
        /// <summary>
        /// Gets or Sets the id of the tax rule
        /// </summary>
        public int TaxRuleId { get; set; }

        /// <summary>
        /// Gets or sets the tax rule name
        /// </summary>
        [LocalizedRequired("tax-rule", "JS1")]
        public string TaxRuleName { get; set; }
        /// <summary>
        /// Caption delegate used to localize the status text. It is private, so the MVC model
        /// binder never fills it from a request, and both status properties below depend on it
        /// being assigned.
        /// </summary>
        private CaptionDelegate T { get; set; }

        /// <summary>
        /// Gets or sets the tax rate
        /// </summary>
        public decimal TaxRate { set; get; }

        /// <summary>
        /// Gets or sets the Country
        /// </summary>
        public Nullable<int> Country { set; get; }

        /// <summary>
        /// Gets or sets the State Id
        /// </summary>
        public Nullable<int> StateId { get; set; }
        /// <summary>
        /// Gets or sets the State Name
        /// </summary>
        public string StateName { get; set; }

        /// <summary>
        /// Get or Sets the Country name
        /// </summary>
        public string CountryName { get; set; }

        /// <summary>
        /// Gets or sets the State
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets the status
        /// </summary>
        public string TaxStatusString { get { return (IsDisabled) ? T("disabled") : T("active"); } }

        /// <summary>
        /// This attribute keeps TaxStatus out of data-contract serialization. It reads IsDisabled
        /// through the same T captions as TaxStatusString.
        /// </summary>
        [IgnoreDataMember]
        public string TaxStatus { get { return (!IsDisabled) ? T("disabled") : T("active"); } }

        /// <summary>
        /// Returns the country name
        /// </summary>
        public string DisplayCountry
        {
            // Read-only view of CountryName. It does not fall back to the Country id, so it is
            // null whenever no name was loaded.
            get
            {
                return CountryName;
            }
        }

        /// <summary>
        /// Returns the State
        /// </summary>
        public string DisplayState
        {
            // Returns StateName only; State, NewState and ExistingState are not consulted here.
            get
            {
                return StateName;
            }
        }

        /// <summary>
        /// State suggested by User
        /// </summary>
        [RequiredIfNot("IsExisting", "1", "billing-profile", "JS10")]
        public string NewState { get; set; }

        /// <summary>
        /// State already added by other users
        /// </summary>
        public string ExistingState { get; set; }

        /// <summary>
        /// Determines whether the state is already existing in the database or not
        /// </summary>
        public string IsExisting { get; set; }

        /// <summary>
        /// Gets or sets whether tax rule is disabled
        /// </summary>
        public bool IsDisabled { get; set; }

        /// <summary>
        /// gets or sets the owner id
        /// </summary>
        public int OwnerId { get; set; }
    }

    /// <summary>
    /// Collection of TaxRuleModel
    /// </summary>
    public class TaxRulesModel : PaginationModel
    {
        /// <summary>
        /// tax rules
        /// </summary>
        public IList<TaxRuleModel> TaxRules { get; set; }

        /// <summary>
        /// total count of the tax rules
        /// </summary>
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// Tax rule search model
    /// </summary>
    public class TaxRuleSearchModel : PaginationModel
    {
    }
}
