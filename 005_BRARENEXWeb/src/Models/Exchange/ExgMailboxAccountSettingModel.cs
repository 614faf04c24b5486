using System;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used instantiated in ExchangeMailboxController -> MailboxAccountSet.
    //API Endpoints used: Exchange/Mailbox/AccountSet & Exchange/Mailbox/AccountSettingsGet.
    public class ExgMailboxAccountSettingModel : TemplateModel
    {
        public int MailboxId { get; set; }

        /// <summary>
        /// A non-nullable DateTime is never null, so an omitted date binds as DateTime.MinValue;
        /// the check only applies when SetToNeverExpire is false.
        /// </summary>
        [RequiredIf("SetToNeverExpire", Operator.EqualTo, false, "active-directory-dashboard", "AccountExpiryDateReq")]
        public DateTime ExpiryDateTime { get; set; }

        public bool SetToNeverExpire { get; set; }
    }
}
