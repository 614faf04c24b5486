/*
 * Brings domains in by transfer. The domain registration transaction runs the transfer first, and
 * only after it succeeds is a TransferedDomains row stored and the domain added as a registered
 * domain of the user. Storage goes through the Read and Write helpers, each given a UnitOfWork
 * callback, and listing pages its rows with Page. DomainRegistrationTransaction must be assigned
 * before AddTransferedDomain runs, because both the transfer and the registration go through it.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.TransferedDomain;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.DomainRegistrantsTransaction;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Domains transferred in (TransferedDomains): the transfer is asked of the registrar of the
    /// domain's TLD with the domain's EPP code; a completed transfer is recorded as a registered domain.
    /// </summary>
    public class TransferedDomainTransaction : TransactionBase, ITransferedDomainTransaction
    {
        public TransferedDomainTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Set by property assignment rather than through the constructor.
        /// </summary>
        public IDomainRegistrationTransaction DomainRegistrationTransaction { get; set; }

        public TransferedDomainsDto GetAllTransferedDomains(TransferedDomainSearchDto searchDto)
        {
            searchDto = searchDto ?? new TransferedDomainSearchDto();
            return Read(uow =>
            {
                // A UserId of 0 lists every user's transfers. Total is counted before paging, and
                // rows come newest first.
                var query = uow.Repository<TransferedDomains>().Where(x => searchDto.UserId == 0 || x.UserId == searchDto.UserId);
                return new TransferedDomainsDto
                {
                    Success = true,
                    TotalRecords = query.Count(),
                    TransferedDomains = Page(query.OrderByDescending(x => x.Id), searchDto).ToList().Select(ToDto).ToList()
                };
            });
        }

        public TransferedDomainDto AddTransferedDomain(TransferedDomainDto inputDto)
        {
            // The transfer is requested before anything is written, with AuthInfo sent as the
            // domain password and Years as the period.
            var transfer = DomainRegistrationTransaction.TransferDomain(new DomainDto { Name = inputDto.DomainName, Password = inputDto.AuthInfo, Period = inputDto.Years });
            // On failure nothing is stored. The input comes back with Code "400" and the
            // transfer's message, and Success is not changed.
            if (!transfer.Success)
            {
                inputDto.Code = ((int)HttpStatusCode.BadRequest).ToString();
                inputDto.Message = transfer.Message;
                return inputDto;
            }
            // The transfer is recorded for UserId when it is set, otherwise for the calling API
            // user.
            var userId = inputDto.UserId > 0 ? inputDto.UserId : inputDto.ApiUserId;
            var row = Write(uow => uow.Repository<TransferedDomains>().Add(new TransferedDomains
            {
                DomainName = inputDto.DomainName,
                DomainRegistrantId = inputDto.RegistrantId,
                UserId = userId,
                Status = "Transferred",
                CreatedDate = DateTime.UtcNow,
                CreatedBy = inputDto.ApiUserId
            }));
            // The domain is registered in a separate call after the row is written. Its result is
            // not read, and the returned DTO describes the transfer row.
            DomainRegistrationTransaction.AddDomain(new AddRegisteredDomainDto { DomainName = inputDto.DomainName, UserId = userId, ApiUserId = inputDto.ApiUserId });
            return ToDto(row);
        }

        public TransferedDomainDto GetTransferedDomainDetails(int domainId)
        {
            var row = Read(uow => uow.Repository<TransferedDomains>().Get(domainId));
            return row == null ? null : ToDto(row);
        }

        public StatusDto DeleteTransferedDomain(int transferId, int apiUserId)
        {
            // Returns null, not a 404 status, when no row has that id.
            return Write(uow =>
            {
                var row = uow.Repository<TransferedDomains>().Get(transferId);
                if (row == null)
                {
                    return null;
                }
                uow.Repository<TransferedDomains>().Delete(row);
                return Status(HttpStatusCode.OK, null);
            });
        }

        /// <summary>
        /// Every mapped row reports Code "200" and Success true.
        /// </summary>
        private static TransferedDomainDto ToDto(TransferedDomains row)
        {
            return new TransferedDomainDto
            {
                Id = row.Id, DomainName = row.DomainName, RegistrantId = row.DomainRegistrantId, Status = row.Status,
                UserId = row.UserId, CreatedDate = row.CreatedDate, Success = true, Code = "200"
            };
        }
    }
}
