/*
 * Holds a user's general profile within one organization, together with the template settings
 * inherited from TemplateModel. Most text fields carry DisplayName labels for forms. State is
 * backed by three extra unlabelled fields. The manager is held in a nested Manager object rather
 * than as flat fields. ReplaceByDefault and ProfileDefaultsPropertiesList let the profile values
 * take precedence over the template values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgUserGeneralProfileModel : TemplateModel
    {
        public int OrganizationId { get; set; }

        /// <summary>
        /// Each label already ends in a colon, so a view rendering it should not add its own.
        /// </summary>
        [DisplayName("First Name:")]
        public string FirstName { get; set; }

        [DisplayName("Last Name:")]
        public string LastName { get; set; }

        [DisplayName("Display Name:")]
        public string DisplayName { get; set; }

        [DisplayName("Initials:")]
        public string Initials { get; set; }

        [DisplayName("Office:")]
        public string OfficeLocation { get; set; }

        [DisplayName("Address:")]
        public string StreetAddress { get; set; }

        [DisplayName("Zip:")]
        public string ZipCode { get; set; }

        [DisplayName("City:")]
        public string City { get; set; }

        [DisplayName("State:")]
        public string State { get; set; }
        public string NewState { get; set; }
        public string ExistingState { get; set; }
        /// <summary>
        /// Typed as string, unlike the bool flags elsewhere in this class.
        /// </summary>
        public string IsExisting { get; set; }

        /// <summary>
        /// Country is kept as a numeric id, unlike the other address fields, which are free text.
        /// </summary>
        [DisplayName("Country:")]
        public int CountryId { get; set; }

        [DisplayName("Job Title:")]
        public string JobTitle { get; set; }

        [DisplayName("Company:")]
        public string Company { get; set; }

        [DisplayName("Department:")]
        public string Department { get; set; }

        [DisplayName("Manager:")]
        public Manager UserManager { get; set; }

        [DisplayName("Business Phone:")]
        public string BusinessPhone { get; set; }

        [DisplayName("Home Phone:")]
        public string HomePhone { get; set; }

        [DisplayName("Mobile Phone:")]
        public string MobilePhone { get; set; }

        [DisplayName("Fax Number:")]
        public string Fax { get; set; }

        [DisplayName("Pager:")]
        public string Pager { get; set; }

        [DisplayName("WWW Home Page:")]
        public string WebPage { get; set; }

        [DisplayName("Notes:")]
        public string Notes { get; set; }

        /// <summary>
        /// Always replace the template properties with the user profile properties.
        /// </summary>
        public bool ReplaceByDefault { get; set; } = true;

        /// <summary>
        /// The ticked properties of user profile for replacement purposes.
        /// </summary>
        public List<UserProfileDefaultsModel> ProfileDefaultsPropertiesList { get; set; }

        public bool IsOffice365 { get; set; } = true;
    }

    /// <summary>
    /// Holds a manager reference as an optional numeric Id, an Email and a one-letter type code.
    /// </summary>
    public class Manager
    {
        /// <summary>
        /// Nullable, so an unset Id stays null instead of defaulting to 0.
        /// </summary>
        public int? Id { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// M - Manager, E - Existing.
        /// </summary>
        public string ManagerType { get; set; }
    }
}
