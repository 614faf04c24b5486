/*
 * Property-bag models for Exchange administration screens covering PST cleanup, retention and
 * password-reset settings, inactive-user lists, network share credentials and OWA state. Most
 * extend shared bases (StatusModel, PaginationModel, TemplateModel) and add fields. Some boolean
 * options start true on a new instance until a caller overwrites them. Only InactiveUserModel
 * holds logic, turning its raw last-logon string into display text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.App_GlobalResources;
using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Exchange
{
    public class PstCleanUpModel : StatusModel
    {
        public int DeleteFileAfterHours { get; set; }
        public bool AutoDeleteAfterDownload { get; set; } = true;
    }

    public class ExchangeRetentionPolicySettingModel
    {
        public int MailboxId { get; set; }
        public int RetentionDays { get; set; }
        /// <summary>
        /// Both flags start true, so a freshly built model describes permanent deletion under the
        /// default retention unless set otherwise.
        /// </summary>
        public bool IsPermanentDelete { get; set; } = true;
        public bool IsRetentionDefault { get; set; } = true;
        public UserMailboxRecipientsModel ExchangeMailboxes { get; set; }
    }

    public class ExchangePasswordResetSettingModel
    {
        public int MailboxId { get; set; }
        public bool ResetPasswordOnNextLogon { get; set; } = true;
    }

    public class InactiveUserListModel : PaginationModel
    {
        public List<InactiveUserModel> InactiveUser { get; set; }
        public int TotalRecords { get; set; }
    }

    public class InactiveUserModel : TemplateModel
    {
        public string DisplayName { get; set; }
        public string UserEmailAddress { get; set; }
        public string LastLogonTime { get; set; }
        /// <summary>
        /// Read-only view of LastLogonTime; a null or blank value passes through unchanged.
        /// </summary>
        public string LastLogonTimeDisplay
        {
            get
            {
                // DateTime.Parse reads the string with the current culture. A value parsing to
                // year 1 (DateTime.MinValue) falls under 1900 and yields the localized
                // never-logged-on text. A non-empty string it cannot read throws FormatException.
                if (!string.IsNullOrWhiteSpace(this.LastLogonTime) && DateTime.Parse(this.LastLogonTime).Year < 1900)
                    return CommonHelper.Localization.GetDisplayTextFromResource("Mailbox", "InactiveUserNeverLogonToMailbox");

                return this.LastLogonTime;
            }
        }
    }

    public class ExchangeNetworkSharedPathModel : StatusModel
    {
        public string NetworkSharedPath { get; set; }
        public string NetworkSharedPathUser { get; set; }
        public string NetworkSharedPathPassword { get; set; }
    }

    public class ExgMailboxOWAModel : TemplateModel
    {
        public int MailboxId { get; set; }
        public int MailboxOwnerId { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsActivated { get; set; } = true;
        public string OWAEnabled { get; set; }
        public string OWAMailboxPolicy { get; set; }
        public string UserName { get; set; }
        public string UserEmailAddress { get; set; }
    }
}
