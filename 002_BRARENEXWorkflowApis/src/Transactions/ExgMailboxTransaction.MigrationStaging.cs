/*
 * Reads and writes ExgMailboxStaging rows of the mailbox migration batch type, and looks up a
 * user's primary SMTP address in the ExgMailbox rows. Every method opens its own UnitOfWork. Both
 * writes run inside a UnitOfWorkScope that is completed before it is disposed.
 */
using System;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Dto;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The mailbox staging rows that the Exchange hybrid migration records for a started or completed batch.</summary>
    public partial class ExgMailboxTransaction
    {
        public string GetUserEmailByOrgandUserName(ApiUserContext user, int organizationId, bool mailboxOnly)
        {
            var mailbox = new UnitOfWork().Repository<ExgMailbox>().Where(x => x.OrganizationId == organizationId && x.UserName == user.UserName)
                .Select(x => x.PrimarySmtpAddress).FirstOrDefault();
            // Takes the first mailbox matching the context user's UserName. With no mailbox,
            // mailboxOnly true gives null and false gives user.Email.
            return mailbox ?? (mailboxOnly ? null : user.Email);
        }

        /// <summary>
        /// Matches on organization and Source address, limited to the migration batch type so
        /// staging rows of other types are skipped; null when none match.
        /// </summary>
        public ExgMailboxStaging GetExgMailboxbyOrgandUserName(ApiUserContext user, int organizationId, string email) =>
            new UnitOfWork().Repository<ExgMailboxStaging>().FirstOrDefault(x => x.OrganizationId == organizationId && x.Source == email
                && x.ExgStagingTypeId == (int)ExgStagingTypes.MailboxMigrationBatch);

        public ExchangeMigrationBatchOpsDto CreateExgMailBox(ExchangeMailboxStagingDto staging)
        {
            // BatchDescription is stored as Notes, and CreatedDate is taken in UTC. The type is
            // fixed to the migration batch so the lookup above can find the row.
            var row = new ExgMailboxStaging
            {
                OrganizationId = staging.OrganizationID,
                ExgStagingTypeId = (int)ExgStagingTypes.MailboxMigrationBatch,
                Name = staging.Name,
                Source = staging.Source,
                OwnerId = staging.OwnerId,
                User = staging.User,
                MailboxServerRolesId = staging.MailboxServerRolesId,
                Notes = staging.BatchDescription,
                ExgScheduledTime = staging.ExchangeScheduledDate,
                TotalUsersinBatch = staging.TotalUsersInBatch,
                CreatedDate = DateTime.UtcNow
            };
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ExgMailboxStaging>().Add(row);
                scope.Complete();
            }
            // ExgMailboxId is read from the row object after the scope closes.
            return new ExchangeMigrationBatchOpsDto { Succeeded = true, IsCreated = true, ExgMailboxId = row.Id };
        }

        /// <summary>
        /// Writes the staging entity back as passed, in its own completed scope. Nothing is
        /// returned.
        /// </summary>
        public void UpdateExgMailBox(ExgMailboxStaging staging)
        {
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ExgMailboxStaging>().Update(staging);
                scope.Complete();
            }
        }
    }
}
