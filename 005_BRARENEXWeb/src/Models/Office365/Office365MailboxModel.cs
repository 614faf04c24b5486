/*
 * View models for Office 365 mailbox actions: PST import requests, import and export request
 * progress, PST export downloads, user photos, email signatures and account expiry. Each derives
 * from TemplateModel and holds only properties. Input rules are declared with data-annotation
 * attributes, which MVC model validation checks. The progress and file models carry no rules.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using System.Web.Mvc;
using BRARENEX.Common.Constants;

namespace BRARENEX.Web.Models.Office365
{
    #region Import Request Model

    public class Office365MailboxImportRequestModel : TemplateModel
    {

        [Required]
        public int MailboxId { get; set; }

        /// <summary>
        /// Required rejects a null, empty or whitespace-only string here and on RequestNameGuid.
        /// </summary>
        [Required]
        public string PstImportPath { get; set; }

        [Required]
        public string RequestNameGuid { get; set; }

        [Required]
        public int ServerRoleId { get; set; }

        /// <summary>
        /// Unlike the other request properties, this status has no Required attribute, so it may be
        /// null.
        /// </summary>
        public string RequestQueuedOpStatus { get; set; }
    }

    public class Office365MbImportReqStatModel : TemplateModel
    {
        public int MailboxId { get; set; }

        public string TargetAlias { get; set; }
        public string Name { get; set; }
        public string StatusDetail { get; set; }
        /// <summary>
        /// Nothing limits PercentComplete to a range such as 0 to 100.
        /// </summary>
        public int PercentComplete { get; set; }
        public int ServerRoleId { get; set; }
        public string LastRequestTime { get; set; }
    }

    #endregion

    #region Export Request Statistics Model
    public class Office365MbExportReqStatModel : TemplateModel
    {
        public int MailboxId { get; set; }
        public int ServerRoleId { get; set; }
        public string SourceAlias { get; set; }
        public string Name { get; set; }
        public string StatusDetail { get; set; }
        public int PercentComplete { get; set; }
        public string LastRequestTime { get; set; }
        public string QueuedOpStatus { get; set; }
    }
    #endregion

    #region Export Pst File Model

    public class Office365MailboxPstExportFileModel : TemplateModel
    {
        public string FileName { get; set; }
        public byte[] FileBytes { get; set; }
    }
    #endregion

    #region User Photo
    public class Office365MailboxUserPhotoModel : TemplateModel
    {
        /// <summary>
        /// For a byte array, Required fails only when the value is null, so an empty array still
        /// passes.
        /// </summary>
        [Required]

        public byte[] PictuureBytes { get; set; }

        public bool IsSet { get; set; }

        [Required]

        public int MailboxId { get; set; }
    }
    #endregion

    #region Email Signature
    public class Office365MailboxEmailSignatureModel : TemplateModel
    {
        [Required]
        public int MailboxId { get; set; }

        /// <summary>
        /// AllowHtml lets MVC request validation accept markup in SignatureHTML, which it would
        /// otherwise reject.
        /// </summary>
        [AllowHtml]
        public string SignatureHTML { get; set; }
        
        public string ExchangeServerType { get; set; }

        public bool AutoAdd { get; set; }
        public bool AutoAddOnReply { get; set; }
    }
    #endregion

    #region Account Setting
    public class Office365MailboxAccountSettingModel : TemplateModel
    {
        public int MailboxId { get; set; }
        

        /// <summary>
        /// ExpiryDateTime is required only when SetToNeverExpire equals false.
        /// </summary>
        [RequiredIf("SetToNeverExpire", Operator.EqualTo, false, "active-directory-dashboard", "AccountExpiryDateReq")]
        public DateTime ExpiryDateTime { get; set; }

        public bool SetToNeverExpire { get; set; }
    }
    #endregion


}
