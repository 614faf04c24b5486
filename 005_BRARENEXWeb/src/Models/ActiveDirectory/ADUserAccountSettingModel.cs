/*
 * Holds the account-expiry, password and directory-location values edited for one Active Directory
 * user, on top of the shared TemplateModel; the only validation rule is that an expiry date is
 * demanded unless the account is set to never expire.
 */
namespace BRARENEX.Web.Models.ActiveDirectory
{
    using Attributes.Validation;
    using Attributes.Validation.Enums;
    using Shared;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    public class ADUserAccountSettingModel : TemplateModel
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Checked only when SetToNeverExpire is false, so a never-expiring account may leave this
        /// date unset.
        /// </summary>
        [RequiredIf("SetToNeverExpire", Operator.EqualTo, false, "active-directory-dashboard", "AccountExpiryDateReq")]
        public DateTime ExpiryDateTime { get; set; }

        public bool SetToNeverExpire { get; set; }

        public bool RequirePasswordOnNextLogon { get; set; }
        
        public int OrganizationId { get; set; }

        public string UserDn { get; set; }

        public string UserPrincipalName { get; set; }

        public int AccountSettings { get; set; }

        public string Dn { get; set; }

        public string Guid { get; set; }

        public string OuPath { get; set; }

        public string IsPwdChangeRequired { get; set; }

        public string IsPwdExpired { get; set; }

        public string IsPwdNeverExpired { get; set; }
    }
}
