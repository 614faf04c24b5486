using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Sets, reads and removes a mailbox's photo, keyed by mailbox id and server role id; the
    /// mailbox's Exchange server keeps the photo.
    /// </summary>
    public class ExchangeUserPhotoTransaction : TransactionBase, IExchangeUserPhotoTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }
        public IExgMailboxTransaction ExgMailboxTransaction { get; set; }

        public ExchangeUserPhotoTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private ExgMailboxTransaction Mailboxes => new ExgMailboxTransaction(_logger, nameof(ExgMailboxTransaction)) { Endpoints = Endpoints };

        private ExchangeMailboxUserPhotoPdto Photo(int mailboxId, byte[] picture = null)
        {
            var mailbox = Mailboxes.Settings(Mailboxes.Row(mailboxId));
            return new ExchangeMailboxUserPhotoPdto { OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, Picture = picture };
        }

        /// <summary>
        /// Sets the user photo of a mailbox on its Exchange server.
        /// </summary>
        public ExchangeMailboxUserPhotoDto SetUserPhoto(ExchangeMailboxUserPhotoDto dto)
        {
            if (dto == null) return null;

            var row = Mailboxes.Row(dto.MailboxId);
            Mailboxes.Exchange(row.ServerRoleId).SetUserPhoto(Photo(dto.MailboxId, dto.PictuureBytes));
            dto.IsSet = true;
            return Transactions.ExgMailboxTransaction.Ok(dto, "photo set");
        }

        /// <summary>
        /// Returns null when no photo is found.
        /// </summary>
        public ExchangeMailboxUserPhotoDto GetUserPhoto(int mailboxId, int serverRoleId)
        {
            var photo = Mailboxes.Exchange(Mailboxes.Row(mailboxId).ServerRoleId).GetUserPhoto(Photo(mailboxId));
            if (photo?.Picture == null)
            {
                return null;
            }

            return Transactions.ExgMailboxTransaction.Ok(new ExchangeMailboxUserPhotoDto { MailboxId = mailboxId, PictuureBytes = photo.Picture, IsSet = true }, null);
        }

        /// <summary>
        /// Removes the user photo; a mailbox without one is refused (not found).
        /// </summary>
        public StatusDto RemoveUserPhoto(int mailboxId, int serverRoleId)
        {
            ExgConfTransaction.Check(Mailboxes.Exchange(Mailboxes.Row(mailboxId).ServerRoleId).RemoveUserPhoto(Photo(mailboxId)), HttpStatusCode.NotFound);
            return Transactions.ExgMailboxTransaction.Ok(new StatusDto(), "photo removed");
        }

        /// <summary>The photo of the organization's mailbox whose identity on the server is resourceId; null when it has none.</summary>
        public System.Threading.Tasks.Task<ExchangeMailboxUserPhotoDto> GetUserPhoto(int organizationId, string resourceId, string location)
        {
            var mailbox = Mailboxes.GetAllExgMailboxes(new ExgMailboxSearchDto { OrganizationId = organizationId }).Mailboxes.FirstOrDefault(x => x.ResourceId == resourceId)
                ?? throw Transactions.ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "mailbox not found");
            return System.Threading.Tasks.Task.FromResult(GetUserPhoto(mailbox.Id, mailbox.ServerRoleId));
        }
    }
}
