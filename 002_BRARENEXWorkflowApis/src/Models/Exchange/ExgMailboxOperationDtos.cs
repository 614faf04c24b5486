using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>A mailbox's PST request state: whether an export or import is still pending, and its reference.</summary>
    public class ExchangePstRequestDetailsModel : StatusDto
    {
        public bool ProcessStatus { get; set; }
        public bool? IsPstExportAlreadyInProgress { get; set; }
        public bool? IsPstImportAlreadyInProgress { get; set; }
    }

    /// <summary>The PST permission settings of an Exchange server role (a network share for the PST files).</summary>
    public class ExchangePstPermissionSettingDto
    {
        public int Id { get; set; }
        public string PermissionObjectValue { get; set; }
        public string ResourceReferenceId { get; set; }
        public string ObjectKey { get; set; }
        public DateTime CreatedOn { get; set; }
        public int CreatedById { get; set; }
    }

    public class ExchangePstPermissionDetailModel
    {
        public string SharedLocation { get; set; }
        public int VSphereId { get; set; }
        public string NetworkShareDetails { get; set; }
        public int SrPrsDatabaseId { get; set; }
        public string UploadNSPath { get; set; }
        public string Status { get; set; }
    }

    public class ExchangePstCleanUpDetailModel
    {
        public string ResourceId { get; set; }
        public string ReferenceType { get; set; }
        public string UploadNSPath { get; set; }
        public string Status { get; set; }
        public DateTime CreatedON { get; set; }
        public int CreatedBy { get; set; }
    }

    public class ExchangeServerPstDetailsDto
    {
        public Guid GId { get; set; }
        public string UploadNSPath { get; set; }
        public string NetworkShareDetails { get; set; }
    }

    /// <summary>A request for a token of the file-transfer service, and the token.</summary>
    public class FileTransferTokenDto
    {
        public string NsPathLocation { get; set; }
        public string NsPathLocationGuId { get; set; }
        public int VSphereId { get; set; }
        public string NetworkShareDetails { get; set; }
        public int RequestorTypeId { get; set; }
        public int CreatedById { get; set; }
        public string StepType { get; set; }
        public string AccessToken { get; set; }
    }

    public class NetworkSharedPathDetailsDto
    {
        public string Type { get; set; }
        public string AccessToken { get; set; }
        public string NetworkSharedPath { get; set; }
    }

    /// <summary>A mailbox's signature settings as the signature page reads them.</summary>
    public class EmailSignatureDto
    {
        public string DefaultSenderOption { get; set; }
        public bool IsActive { get; set; }
        public bool IsMailboxLevel { get; set; }
        public bool MailBoxLeveIsDefault { get; set; }
        public List<SingatureDetail> NewAndReplySignatureDetails { get; set; }
        public bool UseHtmlSignature { get; set; }
        public bool UseReceivedSignatureForReply { get; set; }
    }

    public class SingatureDetail
    {
        public bool IsDefault { get; set; }
        public bool NewMailSignature { get; set; }
        public string NewMailSignatureText { get; set; }
        public bool ReplyMailSignature { get; set; }
        public string ReplyMailSignatureText { get; set; }
    }

    /// <summary>A user's photo as it is set on the mailbox's server: the image as Base64 and its file extension.</summary>
    public class UserPhotoDto
    {
        public string UserResourceGuid { get; set; }
        public string ADPasswordDecrypted { get; set; }
        public string ADPasswordEncrypted { get; set; }
        public string Image { get; set; }
        public string FileExtensions { get; set; }
    }

    /// <summary>A photo to remove: the user's own (UserResourceGuid), or the user's entry in the photo group (GroupName, OldAdPropertyValue).</summary>
    public class UserPhotoDetailDto
    {
        public string UserResourceGuid { get; set; }
        public string OldAdPropertyValue { get; set; }
        public string GroupName { get; set; }
    }

    public class ExchangeUserPasswordChangeDto
    {
        public int MailboxId { get; set; }
        public string ResourceId { get; set; }
        public string NewPassword { get; set; }
        public bool MustChangePasswordOnNextLogon { get; set; }
        public bool DisablePasswordResetPolicy { get; set; }
    }

    public class ExchangeMailboxDetailsDto
    {
        public string ResourceId { get; set; }
        public DateTime? AccountExpiryDate { get; set; }
        public bool? IsAccntExpirySet { get; set; }
    }

    /// <summary>The add-on features of a plan (named in the OWA policy list's log message).</summary>
    public class AddOnFeatures
    {
    }
}
