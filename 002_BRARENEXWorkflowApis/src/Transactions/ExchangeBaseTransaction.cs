/*
 * Database lookups shared by Exchange transactions. Most methods open a UnitOfWorkScope, build a
 * repository from a new UnitOfWork, and return the first matching entity or value, or the type's
 * default when nothing matches. Query values are boxed into a List<object> and cast back inside
 * the lambdas, so the predicates read them from the list rather than from the parameters.
 * IsCResourceAllowed and Get90PercentOf do plain arithmetic inside a scope without querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class ExchangeBaseTransaction : TransactionBase
    {
        /// <summary>A derived transaction sets its logger and name itself.</summary>
        protected ExchangeBaseTransaction() : base(null, nameof(ExchangeBaseTransaction))
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ExchangeMailDomain GetMailDomainDetail(string maildomainName, int ownerId)
        {
            using (new UnitOfWorkScope())
            {
                // A domain matches only when both its name and its owner match, so the same name
                // registered under another owner yields null.
                var args = new List<object> { maildomainName,ownerId };
                return new UnitOfWork().Repository<ExchangeMailDomain>().FirstOrDefault(x => x.DomainName == (string)args[0] && x.OwnerId == (int)args[1]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Organization GetOrganizationDetail(int organizationId)
        {
            using (new UnitOfWorkScope())
            {
                return new UnitOfWork().Repository<Organization>().Get(organizationId);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Country GetCountryDetail(int countryId)
        {
            using (new UnitOfWorkScope())
            {
                return new UnitOfWork().Repository<Country>().Get(countryId);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected int GetCountryId(string countryName)
        {
            using (new UnitOfWorkScope())
            {
                var arg = new List<object> { countryName };
                // Id is selected before FirstOrDefault, so an unknown name returns 0 instead of
                // null, and 0 signals not found.
                return new UnitOfWork().Repository<Country>().Where(x => x.Name == (string)arg[0]).Select(x => x.Id).FirstOrDefault();
            }
        }

        /// <summary>
        /// GetCountryIdByAbbreviation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected int GetCountryIdByAbbreviation(string abbreviation)
        {
            using (new UnitOfWorkScope())
            {
                var arg = new List<object> { abbreviation };
                // Matches on the abbreviation column; as in GetCountryId, no match gives 0.
                return new UnitOfWork().Repository<Country>().Where(x => x.Abbreviation == (string)arg[0]).Select(x => x.Id).FirstOrDefault();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected OrganizationalUnitPathDto GetOuPath(string subOu, int organizationId)
        {
            using (new UnitOfWorkScope())
            {
                // Organizations without an OuPath are filtered out here, so both a missing
                // organization and an empty path lead to the null below.
                var ouPath = new UnitOfWork().Repository<Organization>().Where(x => x.Id == organizationId && x.OuPath != null).Select(x => new OrganizationalUnitPathDto { OUPath = x.OuPath }).FirstOrDefault();

                if (ouPath == null)
                    return null;
                // subOu is appended with no separator, so the caller supplies any delimiter; for
                // example, a stored path "A" and subOu "/B" give "A/B".
                ouPath.OUPath = ouPath.OUPath + subOu;
                return ouPath;
            }
        }

        /// <summary>
        /// IsCResourceAllowed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool IsCResourceAllowed(int mailboxSize, int cResourcesMailboxSize)
        {
            using (new UnitOfWorkScope())
            {
                // The comparison is inclusive: a size of 500 against a limit of 500 is allowed,
                // and 501 is not.
                return (mailboxSize <= cResourcesMailboxSize);
            }
        }

        /// <summary>
        /// MbxFromDbPool
        /// method to get MBX from db by matching size
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string MbxFromDbPool(int mailboxSize, int serverRoleId)
        {
            using (var dalObj = new UnitOfWorkScope())
            {
                // Ordering by Id makes the choice repeatable: the lowest-Id database of the role
                // is returned, or null if the role has none.
                var args = new List<object> { mailboxSize, serverRoleId };

                // The first mailbox database of the server role answers.
                return new UnitOfWork().Repository<ExgMailboxDatabase>().Where(x => x.ServerRoleId == (int)args[1]).OrderBy(x => x.Id).Select(x => x.MailboxDatabaseName).FirstOrDefault();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValidateOrganizationObjects(int orgId, int ownerId, IList<ExchangeRecipientDto> recipientsList, string searchCriteria = "Permissions")
        {
            using (new UnitOfWorkScope())
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Get90PercentOf(string size)
        {
            using (new UnitOfWorkScope())
            {
                var sizeDouble = Convert.ToDouble(size);
                // Convert.ToInt32 rounds to the nearest integer rather than truncating; "1000"
                // gives 1000 / 100 * 90 = 900.
                var res = Convert.ToInt32(((sizeDouble / 100) * 90));
                return res;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSubAdminSubOUPath(int apiUserId, int orgId)
        {
            using (new UnitOfWorkScope())
            {
                var args = new List<object>(){orgId,apiUserId};
                // Returns the organization's OuPath as stored, or null when no organization has
                // that id.
                return new UnitOfWork().Repository<Organization>().Where(x => x.Id == (int)args[0]).Select(x => x.OuPath).FirstOrDefault();
            }
        }

    }
}
