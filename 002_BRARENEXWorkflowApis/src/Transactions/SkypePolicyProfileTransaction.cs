/*
 * Stores Skype policy profiles for their owners and adds, lists, reads and deletes them. Owned
 * limits reads and the delete to the caller's own rows, unless the signed-in user is a host, who
 * sees every owner's rows. Nothing here contacts a server: a profile only records policy names for
 * its server role. Methods without an apiUserId argument use LoggedInUser.UserId.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Skype policy profiles (SkypePolicyProfile rows): a named set of the server's policy names
    /// that its owner gives to users at once.
    /// </summary>
    public class SkypePolicyProfileTransaction : TransactionBase, ISkypePolicyProfileTransaction
    {
        public SkypePolicyProfileTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Copies the id, role and every policy name one to one; OwnerId is not carried into the
        /// DTO.
        /// </summary>
        private static SkypePolicyProfileDto ToDto(SkypePolicyProfile row) => new SkypePolicyProfileDto
        {
            SkypePolicyProfileId = row.Id, ProfileName = row.ProfileName, ServerRoleId = row.ServerRoleId, VoicePolicy = row.VoicePolicy, ConferencingPolicy = row.ConferencingPolicy,
            DialInPolicy = row.DialInPolicy, MobilityPolicy = row.MobilityPolicy, LocationPolicy = row.LocationPolicy, ArchivingPolicy = row.ArchivingPolicy,
            ExternalAccessPolicy = row.ExternalAccessPolicy, PinPolicy = row.PinPolicy, PersistentChatPolicy = row.PersistentChatPolicy
        };

        private static IQueryable<SkypePolicyProfile> Owned(int apiUserId)
        {
            // IsHost is read before the query is built, so the expression captures a plain bool.
            // For a host the filter is always true, and every owner's profiles are returned.
            var all = LoggedInUser.IsHost;
            return new UnitOfWork().Repository<SkypePolicyProfile>().Where(x => all || x.OwnerId == apiUserId);
        }

        /// <summary>
        /// Names are unique per owner only. The host rule of Owned does not apply here, so a host
        /// is checked only against its own profiles. The name is returned as Item2.
        /// </summary>
        public Tuple<bool, string> IsRecordExist(string profileName, int apiUserId) =>
            Tuple.Create(new UnitOfWork().Repository<SkypePolicyProfile>().Any(x => x.OwnerId == apiUserId && x.ProfileName == profileName), profileName);

        public int AddPolicyProfiles(SkypePolicyProfileDto skypePolicyProfileDto, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // OwnerId is the apiUserId argument, whatever the DTO holds.
                var row = new UnitOfWork().Repository<SkypePolicyProfile>().Add(new SkypePolicyProfile
                {
                    ProfileName = skypePolicyProfileDto.ProfileName, ServerRoleId = skypePolicyProfileDto.ServerRoleId, OwnerId = apiUserId,
                    VoicePolicy = skypePolicyProfileDto.VoicePolicy, ConferencingPolicy = skypePolicyProfileDto.ConferencingPolicy, DialInPolicy = skypePolicyProfileDto.DialInPolicy,
                    MobilityPolicy = skypePolicyProfileDto.MobilityPolicy, LocationPolicy = skypePolicyProfileDto.LocationPolicy, ArchivingPolicy = skypePolicyProfileDto.ArchivingPolicy,
                    ExternalAccessPolicy = skypePolicyProfileDto.ExternalAccessPolicy, PinPolicy = skypePolicyProfileDto.PinPolicy, PersistentChatPolicy = skypePolicyProfileDto.PersistentChatPolicy
                });
                scope.Complete();
                return row.Id;
            }
        }

        /// <summary>Records the profile of the signed-in user; a name it already holds is refused (409).</summary>
        public StatusDto AddSkypePolicyProfile(SkypePolicyProfileDto skypePolicyProfileDto)
        {
            if (IsRecordExist(skypePolicyProfileDto.ProfileName, LoggedInUser.UserId).Item1)
            {
                return Fail(new StatusDto(), HttpStatusCode.Conflict, "Policy profile " + skypePolicyProfileDto.ProfileName + " already exists");
            }
            // The new profile's id comes back as text in Message.
            return Ok(new StatusDto { Message = AddPolicyProfiles(skypePolicyProfileDto, LoggedInUser.UserId).ToString() });
        }

        public ItemListDto<SkypePolicyProfileDto> ListSkypePolicyProfiles(SkypePolicyProfileSearchDto searchDetails, int apiUserId)
        {
            // A null searchDetails means no search. Otherwise the search is a case-sensitive
            // substring match made in memory, after every owned row is read.
            var rows = Owned(apiUserId).ToList().Where(x => string.IsNullOrEmpty(searchDetails?.SearchTerm) || (x.ProfileName ?? "").Contains(searchDetails.SearchTerm)).ToList();
            // Paging applies only when IsPaged is set, and a PageNumber below 1 counts as 1. For
            // example, page 2 of size 10 skips 10 rows and takes 10. TotalItems counts every
            // matching row, not just the page.
            var page = searchDetails == null || !searchDetails.IsPaged ? rows : rows.Skip((Math.Max(1, searchDetails.PageNumber) - 1) * searchDetails.PageSize).Take(searchDetails.PageSize);
            return Ok(new ItemListDto<SkypePolicyProfileDto> { Items = page.Select(ToDto).ToList(), TotalItems = rows.Count });
        }

        public SkypePolicyProfileListDto ListSkypePolicyProfile(SkypePolicyProfileSearchDto searchDetails)
        {
            var list = ListSkypePolicyProfiles(searchDetails, LoggedInUser.UserId);
            return new SkypePolicyProfileListDto { Profiles = list.Items, TotalRecords = list.TotalItems };
        }

        public SkypePolicyProfileDto GetPolicyProfile(int policyProfileId, int apiUserId)
        {
            // A profile the caller does not own, for a caller who is not a host, is reported as
            // not found (404), just like one that does not exist.
            var row = Owned(apiUserId).FirstOrDefault(x => x.Id == policyProfileId);
            return row == null ? SkypeServerCommunication.Check(Fail(new SkypePolicyProfileDto(), HttpStatusCode.NotFound, "Policy profile not found")) : Ok(ToDto(row));
        }

        public SkypePolicyProfileDto GetSkypePolicyProfileDetails(int policyProfileId) => GetPolicyProfile(policyProfileId, LoggedInUser.UserId);

        public StatusDto DeleteSkypePolicyProfile(int policyProfileId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The lookup, the profile delete and the link deletes share one scope. The
                // not-found return leaves before Complete is called.
                var row = Owned(apiUserId).FirstOrDefault(x => x.Id == policyProfileId);
                if (row == null)
                {
                    return SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, "Policy profile not found"));
                }
                new UnitOfWork().Repository<SkypePolicyProfile>().Delete(row);
                // The SkypePolicyProfile2Users links whose ObjId is the profile's id are removed
                // in the same scope, so no user keeps a link to the deleted profile.
                var links = new UnitOfWork().Repository<SkypePolicyProfile2Users>();
                foreach (var link in links.Where(x => x.ObjId == policyProfileId).ToList())
                {
                    links.Delete(link);
                }
                scope.Complete();
            }
            return Ok(new StatusDto());
        }
    }
}
