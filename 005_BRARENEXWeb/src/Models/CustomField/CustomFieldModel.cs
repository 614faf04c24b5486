/*
 * Holds one custom field's data for a view, with FieldName required through localized validation.
 * Two derived read-only properties turn the Optional and IsGeneral flags into a display
 * description taken from a constant lookup table.
 */
using System.Web.Mvc;
using System.Linq;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Attributes.Validation;

namespace BRARENEX.Web.Models.CustomField
{
    public class CustomFieldModel : TemplateModel
    {
        private CaptionDelegate T { get; set; }

        public CustomFieldModel()
        {
        }
        #region Properties

        public int CustomFieldId { get; set; }

        public int OwnerId { get; set; }

        [LocalizedRequired("customfields", "JS2")]
        public string FieldName { get; set; }

        public string ProfileFlagDisplayName
        {
            get
            {
                // The key is OptionalString followed by the number of ContextType.General when
                // IsGeneral is set, and of ContextType.Billing otherwise; IsBilling is not
                // consulted. A key missing from the table gives an empty string.
                return HCConstants.CUSTOMFIELD_CONTEXT_FLAGS_DESC_COLLECTION.ContainsKey(IsGeneral ? (OptionalString + (int)ContextType.General) : (OptionalString + (int)ContextType.Billing)) ? HCConstants.CUSTOMFIELD_CONTEXT_FLAGS_DESC_COLLECTION.Where(o => o.Key == (IsGeneral ? (OptionalString + (int)ContextType.General) : (OptionalString + (int)ContextType.Billing))).FirstOrDefault().Value : string.Empty;
            }
        }
        public bool Optional { get; set; }

        public string Tag { get; set; }

        public bool IsBilling { get; set; }

        public bool IsGeneral { get; set; }

        /// <summary>
        /// Optional picks element 0 of the constant pair; otherwise element 1 is used.
        /// </summary>
        public string OptionalString { get { return Optional ? HCConstants.CUSTOMFIELD_CONTEXT_OPTIONAL_REQUIRED[0] : HCConstants.CUSTOMFIELD_CONTEXT_OPTIONAL_REQUIRED[1]; } }

        #endregion
    }
}
