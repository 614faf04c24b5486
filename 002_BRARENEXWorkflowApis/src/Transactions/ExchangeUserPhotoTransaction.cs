using BRARENEX.Provisioning.Endpoints.Exchange.Enums;
using System;
using System.Linq;
using System.Web;
using BRARENEX.Common.Helpers;
using BRARENEX.Provisioning.Endpoints.Helpers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Data.Odbc;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using System.Data.SqlClient;
using System.Data;
using ExchNtfyTablsRec = BRARENEX.DAL.ExchNtfyTablsRec;
using User = BRARENEX.DAL.User;
using BRARENEX.Provisioning.Endpoints.Exchange.Managers;
using BRARENEX.DAL.Core;
using BRARENEX.DAL;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Sets, reads and removes a mailbox's stored photo, keyed by mailbox id and server role id.
    /// </summary>
    public class ExchangeUserPhotoTransaction : TransactionBase, IExchangeUserPhotoTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }
        public IExgMailboxTransaction ExgMailboxTransaction { get; set; }

        /// <summary>
        /// Sets the user photo of a mailbox and stores it.
        /// </summary>
        public ExchangeMailboxUserPhotoDto SetUserPhoto(ExchangeMailboxUserPhotoDto dto)
        {
            UnitOfWorkScope uow = null;

            if (dto == null) return null;

            // Used as the remote session timeout in minutes when the role record has no PSTimeout
            // of its own.
            int timeOut = 90;

            // The source file is moved, so the path in the DTO may no longer hold the file after
            // this call.
            var dtoSrcFilePath = Helper.GetClonedAndModifiedSourcePath(dto.SrcFilePath, isMoveSrcFile: true);

            // The role record is read through its own new context, separate from the one used for
            // the transaction below.
            DAL.Exch_Role exchRoleRec = new MailGatewayDbEntities().Exch_Role.FirstOrDefault(x => x.ExchRoleId == dto.ExchRoleId);

            var totalTimeoutLimitInMinutes = exchRoleRec.PSTimeout ?? timeOut;

            BaseEndpointsAdapter powerShellAdapter = Endpoints.GetEndpoint(dto.ExchRoleId, totalTimeoutLimitInMinutes, dto.ExecutorAdUserId, dto.ExecutorDomainId);
            var ret = ExgMailboxManager.SetUserPhoto(powerShellAdapter, dto.TargetPrimarySmtpAddress, dtoSrcFilePath);

            // Only an empty string counts as failure here; any other result, null included, goes
            // on to the database steps.
            if (ret == string.Empty)
            {
                dto.Success = false;
                return dto;
            }

            // Success is set before the database work, so a later database failure does not reset
            // it to false.
            dto.Success = true;

            uow = IoC.Resolve<UnitOfWorkScope>(null, false);
            uow.BeginTransaction();

            MailGatewayDbEntities context = IoC.Resolve<MailGatewayDbEntities>(null, false);
            var exchRoleRecForServerAttr = context.Exch_Role.FirstOrDefault(x => x.ExchRoleId == dto.ExchRoleId);
            var exchServerRecord = context.Exch_Server.FirstOrDefault(c => c.ExchServerId == exchRoleRecForServerAttr.ExchServerId);
            var exchMaiboxId = context.ExgMailboxes.FirstOrDefault(c => c.PrimarySmtpAddress == dto.TargetPrimarySmtpAddress);

            // Every existing row for this mailbox and role is deleted first, which leaves at most
            // one photo per pair.
            var userPhoto = context.UserPhotos.Where(x => x.ExgMailboxId == exchMaiboxId.ExgMailboxId && x.ServerRoleId == dto.ExchRoleId).ToList();
            // This repository is built without the unit of work context, so these deletes are not
            // part of the transaction begun above.
            ORM.MSSQL.Repository<UserPhoto> userPhotoRepository = new ORM.MSSQL.Repository<UserPhoto>();

            foreach (var photo in userPhoto)
            {
                userPhotoRepository.Delete(photo);
            }

            ORM.MSSQL.Repository<BRARENEX.DAL.UserPhoto> repository = new ORM.MSSQL.Repository<BRARENEX.DAL.UserPhoto>(uow.Context);

            // The lookup is by the server's FarmId, not by mailbox or role, so whether the insert
            // or the update branch runs depends on that id.
            BRARENEX.DAL.UserPhoto rec = repository.GetById(exchServerRecord.FarmId, false);

            if (rec == null)
            {
                rec = new BRARENEX.DAL.UserPhoto();
                rec.ExgMailboxId = exchMaiboxId.ExgMailboxId;
                rec.ServerRoleId = exchRoleRecForServerAttr.ExchRoleId;
                rec.Picture = dto.Picture;
                rec.LastVisitDate = DateTime.UtcNow;
                rec.LastVisitAdUserId = dto.ExecutorAdUserId;

                repository.Insert(rec);
                uow.SubmitChanges();
                uow.CommitTransaction();
                return dto;
            }

            // The update branch refreshes only the visit fields; the picture is written only when
            // a new row is inserted.
            rec.LastVisitDate = DateTime.UtcNow;
            rec.LastVisitAdUserId = dto.ExecutorAdUserId;

            repository.Update(rec);
            uow.SubmitChanges();
            uow.CommitTransaction();

            return dto;
        }

        /// <summary>
        /// Returns null when no photo is found.
        /// </summary>
        public ExchangeMailboxUserPhotoDto GetUserPhoto(int mailboxId, int serverRoleId)
        {
            UnitOfWorkScope uow = null;

            uow = IoC.Resolve<UnitOfWorkScope>(null, false);
            uow.BeginTransaction();

            MailGatewayDbEntities context = IoC.Resolve<MailGatewayDbEntities>(null, false);

            // The first row matching the mailbox and role is taken, and any others are ignored.
            DAL.UserPhoto rec = context.UserPhotos.FirstOrDefault(x => x.ExgMailboxId == mailboxId && x.ServerRoleId == serverRoleId);

            // Returns here after BeginTransaction without committing the transaction.
            if (rec == null)
            {
                return null;
            }

            ExchangeMailboxUserPhotoDto dto = new ExchangeMailboxUserPhotoDto();
            dto.EmailAddress = rec.EmailAddress;
            dto.Picture = rec.Picture;
            dto.ExchRoleId = rec.ServerRoleId;

            return dto;
        }

        /// <summary>
        /// Removes the stored user photo.
        /// </summary>
        public StatusDto RemoveUserPhoto(int mailboxId, int serverRoleId)
        {
            UnitOfWorkScope uow = null;

            uow = IoC.Resolve<UnitOfWorkScope>(null, false);
            uow.BeginTransaction();

            MailGatewayDbEntities context = IoC.Resolve<MailGatewayDbEntities>(null, false);

            DAL.UserPhoto rec = context.UserPhotos.FirstOrDefault(x => x.ExgMailboxId == mailboxId && x.ServerRoleId == serverRoleId);

            // Returns null rather than a StatusDto when nothing is stored, so callers must handle
            // a null status.
            if (rec == null)
            {
                return null;
            }

            ORM.MSSQL.Repository<BRARENEX.DAL.UserPhoto> repository = new ORM.MSSQL.Repository<BRARENEX.DAL.UserPhoto>(uow.Context);
            repository.Delete(rec);
            uow.SubmitChanges();
            uow.CommitTransaction();

            StatusDto dto = new StatusDto();
            dto.StatusId = (int)BRARENEX.Common.Helpers.Enums.StatusIds.Success;

            return dto;
        }


    }
}
