using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Web.Common.Enums
{
    /// <summary>The kinds of mailbox, by the names the API gives them (MailboxType).</summary>
    public enum ExchangeMailboxType
    {
        UserMailbox,
        SharedMailbox,
        RoomMailbox,
        EquipmentMailbox,
        LinkedMailbox,
        MigratedUserMailbox,
        TargetMailbox
    }

    public enum AddMailboxStatus
    {
        Success,
        Failure
    }

    /// <summary>The kind of work a queued operation of the mailbox pages does.</summary>
    public enum OperationTypes
    {
        Create = 1,
        Update,
        Remove,
        Export,
        Import,
        PreviewBulkMailbox
    }

    /// <summary>The job a queued operation of the mailbox pages stands for.</summary>
    public enum QueuedOperationKeys
    {
        CreateMailbox = 1,
        UpdateExchangeMailboxes,
        PreviewBulkMailbox,
        ExportExchangeMailboxToPst,
        ImportPstFileToExchangeMailbox,
        SetUserPhoto,
        RemoveUserPhoto,
        ChangeMailboxToShared,
        ChangeMailboxToUser
    }

    public enum OperationOrderTypes
    {
        First = 1,
        Second
    }

    public enum OperationStatusTypes
    {
        Waiting = 1
    }

    public enum ExchangeServerRoles
    {
        MailboxRole = 1
    }

    public enum UmbrellaServerType
    {
        Exchange = 1
    }

    public enum ExchangeOrgType
    {
        SameTenant,
        CrossTenant
    }

    public enum RequestTypes
    {
        Export = 1,
        Import
    }

    /// <summary>The kinds of PST request (the API's pst-cancel-request type).</summary>
    public enum ExchangeMailboxPstRequestType
    {
        PstExport = 1,
        PstImport
    }

    /// <summary>The state of a PST export or import request.</summary>
    public enum ExgMbxExportImportStatuses
    {
        Initiated = 1,
        Completed,
        Failed,
        Cancelled
    }

    /// <summary>Why a mailbox cannot be exported to a PST file now.</summary>
    public enum ExportRejectReasons
    {
        TargetMailbox = 1,
        MailboxInfoInProgress,
        MailboxDisabled,
        LockThreshold,
        PstFileAlreadyDeletedFromServer
    }

    public static class EnumExtensions
    {
        /// <summary>The values of the enum T, each with its name.</summary>
        public static List<KeyValuePair<int, string>> EnumToList<T>(this Enum value) where T : struct =>
            Enum.GetValues(typeof(T)).Cast<T>().Select(x => new KeyValuePair<int, string>(Convert.ToInt32(x), x.ToString())).ToList();
    }
}
