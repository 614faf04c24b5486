using BRARENEX.Common.Provisioning.Dtos.Exchange;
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
using BRARENEX.DAL.Entities;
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
        public ExchangeUserPhotoTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IEndpointsTransaction Endpoints { get; set; }
        public IExgMailboxTransaction ExgMailboxTransaction { get; set; }

        private ExgMailboxTransaction Mailboxes => (ExgMailboxTransaction)ExgMailboxTransaction;

        /// <summary>
        /// Sets the user photo of a mailbox and stores it.
        /// </summary>
        public ExchangeMailboxUserPhotoDto SetUserPhoto(ExchangeMailboxUserPhotoDto dto)
        {
            UnitOfWorkScope uow = null;

            if (dto == null) return null;

            // The mailbox is read through its own scope, separate from the one used for the
            // transaction below.
            var exchMailbox = Mailboxes.Row(dto.MailboxId);
            var mailbox = Mailboxes.Settings(exchMailbox);

            var ret = Mailboxes.Exchange(exchMailbox.ServerRoleId).SetUserPhoto(new ExchangeMailboxUserPhotoPdto { OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, Picture = dto.PictuureBytes });

            // Only a missing answer counts as failure here; any photo the server answers goes on
            // to the database steps.
            if (ret == null)
            {
                dto.Success = false;
                return dto;
            }

            // Success is set before the database work, so a later database failure does not reset
            // it to false.
            dto.Success = true;

            uow = new UnitOfWorkScope();

            var context = new UnitOfWork();

            // Every existing row for this mailbox and role is deleted first, which leaves at most
            // one photo per pair.
            var userPhoto = context.Repository<UserPhoto>().Where(x => x.ExgMailboxId == exchMailbox.Id && x.ServerRoleId == exchMailbox.ServerRoleId).ToList();
            var userPhotoRepository = context.Repository<UserPhoto>();

            foreach (var photo in userPhoto)
            {
                userPhotoRepository.Delete(photo);
            }

            var repository = context.Repository<UserPhoto>();

            // The lookup is by the mailbox and role, whose rows were deleted above, so the insert
            // branch runs.
            UserPhoto rec = repository.Where(x => x.ExgMailboxId == exchMailbox.Id && x.ServerRoleId == exchMailbox.ServerRoleId).FirstOrDefault();

            if (rec == null)
            {
                rec = new UserPhoto();
                rec.ExgMailboxId = exchMailbox.Id;
                rec.ServerRoleId = exchMailbox.ServerRoleId;
                rec.EmailAddress = exchMailbox.PrimarySmtpAddress;
                rec.Picture = dto.PictuureBytes;
                rec.LastVisitDate = DateTime.UtcNow;
                rec.LastVisitAdUserId = dto.ExecutorAdUserId;

                repository.Add(rec);
                uow.Complete();
                uow.Dispose();
                return dto;
            }

            // The update branch writes the new picture and refreshes the visit fields.
            rec.Picture = dto.PictuureBytes;
            rec.LastVisitDate = DateTime.UtcNow;
            rec.LastVisitAdUserId = dto.ExecutorAdUserId;

            repository.Update(rec);
            uow.Complete();
            uow.Dispose();

            return dto;
        }

        /// <summary>
        /// Returns null when no photo is found.
        /// </summary>
        public ExchangeMailboxUserPhotoDto GetUserPhoto(int mailboxId, int serverRoleId)
        {
            UnitOfWorkScope uow = null;

            uow = new UnitOfWorkScope();

            var context = new UnitOfWork();

            // The first row matching the mailbox and role is taken, and any others are ignored.
            UserPhoto rec = context.Repository<UserPhoto>().Where(x => x.ExgMailboxId == mailboxId && x.ServerRoleId == serverRoleId).FirstOrDefault();
            uow.Complete();
            uow.Dispose();

            if (rec == null)
            {
                return null;
            }

            ExchangeMailboxUserPhotoDto dto = new ExchangeMailboxUserPhotoDto();
            dto.MailboxId = rec.ExgMailboxId;
            dto.PictuureBytes = rec.Picture;
            dto.IsSet = true;

            return dto;
        }

        /// <summary>
        /// Removes the stored user photo.
        /// </summary>
        public StatusDto RemoveUserPhoto(int mailboxId, int serverRoleId)
        {
            UnitOfWorkScope uow = null;

            uow = new UnitOfWorkScope();

            var context = new UnitOfWork();

            UserPhoto rec = context.Repository<UserPhoto>().Where(x => x.ExgMailboxId == mailboxId && x.ServerRoleId == serverRoleId).FirstOrDefault();

            // Returns null rather than a StatusDto when nothing is stored, so callers must handle
            // a null status.
            if (rec == null)
            {
                uow.Dispose();
                return null;
            }

            var repository = context.Repository<UserPhoto>();
            repository.Delete(rec);
            uow.Complete();
            uow.Dispose();

            StatusDto dto = new StatusDto();
            dto.StatusId = (int)BRARENEX.Common.Helpers.Enums.StatusIds.Success;

            return dto;
        }

        /// <summary>
        /// The stored photo of the organization's mailbox whose identity on its server is resourceId;
        /// null when none is stored.
        /// </summary>
        public System.Threading.Tasks.Task<ExchangeMailboxUserPhotoDto> GetUserPhoto(int organizationId, string resourceId, string location)
        {
            var mailbox = Mailboxes.GetAllExgMailboxes(new ExgMailboxSearchDto { OrganizationId = organizationId }).Mailboxes.FirstOrDefault(x => x.ResourceId == resourceId)
                ?? throw ExgConfTransaction.Refusal(System.Net.HttpStatusCode.NotFound, "mailbox not found");
            return System.Threading.Tasks.Task.FromResult(GetUserPhoto(mailbox.Id, mailbox.ServerRoleId));
        }


    }
}
