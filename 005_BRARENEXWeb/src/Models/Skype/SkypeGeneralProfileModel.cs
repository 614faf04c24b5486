/*
 * Carries a Skype user's general profile as auto-properties over TemplateModel: the SIP address
 * and line URI, name and address fields, job and office details, an IP phone policy, a PIN, a user
 * name and two flags.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Web.Models.Exchange;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeGeneralProfileModel : TemplateModel
    {
        #region Properties

        public int SkypeUserId { get; set; }
        /// <summary>The user's profile as the Skype user's page shows and the profile form sets it.</summary>
        public int CountryId { get; set; }
        public string LineURI { get; set; }
        public string SipAddress { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string JobTitle { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string OfficeName { get; set; }
        public string IpPhonePolicy { get; set; }
        public string SecondaryPhoneNumber { get; set; }
        public string UserPincode { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// The numeric profile id sits beside the IpPhonePolicy name string, and nothing here keeps
        /// the two in step.
        /// </summary>
        public int IpPhonePolicyProfileId { get; set; }
        public bool CreateSkypeOnly { get; set; }
        public bool IsFederated { get; set; }
        public int LineURIId { get; set; }
        /// <summary>
        /// Null until assigned, and it holds LineUriModel items apart from the single LineURI
        /// string and LineURIId.
        /// </summary>
        public List<LineUriModel> LineURIs { get; set; }
        /// <summary>
        /// UIHint makes MVC's templated helpers such as EditorFor and DisplayFor render this
        /// property with the template named GeneralProfile instead of the default one for its type.
        /// </summary>
        [UIHint("GeneralProfile")]
        public ExgUserGeneralProfileModel GeneralProfile {  get; set; }

        #endregion
    }
}
