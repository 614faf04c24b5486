/*
 * Stores VLAN rows in the database, each owned by one user (UserId) or by none (UserId 0). Every
 * operation opens a UnitOfWorkScope, works through a VLAN repository and calls Complete only on
 * the success path. The write paths send their result back as a VLANResult, with Value on success
 * or a Message on refusal. The DTO-shaped overloads near the end turn that result into a StatusDto
 * or a VLANDto through ToStatus. Save holds the shared rule for adds and edits: a VLAN name must
 * be unique.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualisation;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.ViewModels.Apis;
using BRARENEX.Workflow.Apis.ViewModels.Virtualisation;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The VLANs (VLAN rows), each assigned to one user or to none.</summary>
    public class VLANTransaction : TransactionBase, IVLANTransaction
    {
        public VLANTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public VLANResult AddVLAN(VLANDto vlan, int userId)
        {
            // The new entity has not been stored yet, so its Id is the default value, and Save's
            // name check compares it against every existing row.
            return Save(new VLAN { CreatedBy = vlan.ApiUserId }, vlan, userId);
        }

        public VLANResult UpdateVLAN(int vLANId, VLANDto vlan, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var entity = new UnitOfWork().Repository<VLAN>().Get(vLANId);
                scope.Complete();
                // Save runs after this scope's Complete but before the scope is disposed, so
                // Save's own scope opens inside this one.
                return entity == null ? new VLANResult { Message = "VLAN not found" } : Save(entity, vlan, userId);
            }
        }

        /// <summary>A VLAN name is unique: another VLAN of that name refuses the save.</summary>
        private static VLANResult Save(VLAN entity, VLANDto vlan, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VLAN>();
                // Leaving out the entity's own Id lets an edit keep its current name. For example,
                // saving VLAN 5 under its existing name matches only row 5, which this check
                // skips.
                if (repository.Any(x => x.VLANName == vlan.VLANName && x.Id != entity.Id))
                    return new VLANResult { Message = "VLAN " + vlan.VLANName + " already exists" };
                entity.VLANName = vlan.VLANName;
                entity.VLANRange = vlan.VLANRange;
                entity.UserId = userId;
                // The id that AddOrUpdate returns is written back into the caller's DTO.
                // AddVLAN(VLANDto) depends on this to hand back the new id.
                vlan.VLANId = repository.AddOrUpdate(entity);
                scope.Complete();
                return new VLANResult { Value = vlan.VLANId };
            }
        }

        public OperationResult<VLANDto> GetVLAN(int vLANId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var entity = new UnitOfWork().Repository<VLAN>().Get(vLANId);
                scope.Complete();
                // An unknown id still counts as a success, with a null Value and no Message.
                return new OperationResult<VLANDto> { Value = entity == null ? null : ToDto(entity) };
            }
        }

        /// <summary>The VLANs of the user (every VLAN when no user is given).</summary>
        public OperationResult<List<VLANDto>> GetAllVLANs(VLANSearchDto vlan)
        {
            // A null search DTO, or a UserId of 0, matches every VLAN. Ordering by Id keeps the
            // order of rows fixed from one page to the next.
            var userId = vlan?.UserId ?? 0;
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<VLAN>().Where(x => userId == 0 || x.UserId == userId).OrderBy(x => x.Id);
                // ToDto is applied only after ToList, so the mapping runs in memory on the rows
                // that were fetched.
                var list = Page(query, vlan).ToList().Select(ToDto).ToList();
                scope.Complete();
                return new OperationResult<List<VLANDto>> { Value = list, Paging = vlan };
            }
        }

        public VLANResult RemoveVLAN(int vLANId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VLAN>();
                var entity = repository.Get(vLANId);
                // This returns before Complete, so a missing VLAN leaves the scope uncompleted.
                if (entity == null)
                    return new VLANResult { Message = "VLAN not found" };
                repository.Delete(entity);
                scope.Complete();
                return new VLANResult { Value = vLANId };
            }
        }

        public VLANResult AssignVLANs2User(VLANSPublicPrivateDto vlans, int userId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VLAN>();
                // Ids in VLANIds that match no row are skipped with no message. Value reports the
                // user id, not how many rows changed.
                foreach (var entity in repository.Where(x => vlans.VLANIds.Contains(x.Id)).ToList())
                {
                    entity.UserId = userId;
                    repository.Update(entity);
                }
                scope.Complete();
                return new VLANResult { Value = userId };
            }
        }

        public VLANResult DissociateVLANs2User(int vLANId, int ownerId, int userId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VLAN>();
                // The VLAN is released only if this user currently owns it. For example, VLAN 3
                // owned by user 7 is released for user 7 but refused for user 8.
                var entity = repository.FirstOrDefault(x => x.Id == vLANId && x.UserId == userId);
                if (entity == null)
                    return new VLANResult { Message = "VLAN not assigned to the user" };
                // Setting UserId to 0 marks the VLAN as unassigned, which is the value GetAllVLANs
                // treats as "no user filter".
                entity.UserId = 0;
                repository.Update(entity);
                scope.Complete();
                return new VLANResult { Value = vLANId };
            }
        }

        public VLANDto AddVLAN(VLANDto vlan)
        {
            // The VLANResult is discarded. On success the returned DTO carries the new VLANId; on
            // a duplicate name it comes back unchanged.
            AddVLAN(vlan, vlan.UserId);
            return vlan;
        }

        public StatusDto UpdateVLAN(VLANDto vlan) => ToStatus(UpdateVLAN(vlan.VLANId, vlan, vlan.UserId));

        public StatusDto DeleteVLAN(int apiUserId, int userId) => ToStatus(RemoveVLAN(userId, apiUserId));

        public VLANDto GetVLANDetails(int userId) => GetVLAN(userId).Value;

        public StatusDto AssignVLANs2User(VLANSPublicPrivateDto searchDto) => ToStatus(AssignVLANs2User(searchDto, searchDto.ApiUserId, searchDto.ApiUserId));

        public StatusDto DeleteAssignedVLAN(int vLANId, int userId) => ToStatus(DissociateVLANs2User(vLANId, 0, userId, 0));

        /// <summary>
        /// A null Message means success and maps to OK. Any Message maps to BadRequest and carries
        /// that text.
        /// </summary>
        private static StatusDto ToStatus(VLANResult result) => result.Message == null ? Status(HttpStatusCode.OK, null) : Status(HttpStatusCode.BadRequest, result.Message);

        private static VLANDto ToDto(VLAN entity)
        {
            // The entity's CreatedBy is exposed as ApiUserId, the same field that AddVLAN copies
            // into CreatedBy.
            return new VLANDto { VLANId = entity.Id, VLANName = entity.VLANName, VLANRange = entity.VLANRange, UserId = entity.UserId, ApiUserId = entity.CreatedBy };
        }
    }
}
