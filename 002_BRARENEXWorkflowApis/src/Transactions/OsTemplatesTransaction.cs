/*
 * Reads, saves and soft-deletes VmOsTemplate rows, with each public method opening its own
 * UnitOfWorkScope and completing it before returning. Listing skips deleted rows, can narrow by
 * server role, and pages an Id-ordered query. Add and update both go through AddUpdateOsTemplate,
 * which inserts when the id is zero and updates otherwise. Rows are never removed: deleting sets
 * IsDeleted and DeletedBy, so every lookup here excludes flagged rows.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The operating system templates of virtual machines (VmOsTemplate rows).</summary>
    public class OsTemplatesTransaction : TransactionBase, IOsTemplatesTransaction
    {
        public OsTemplatesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public VmOsTemplatesDto GetAllOsTemplates(VmOsTemplateSearchDto osTemplateSearch)
        {
            // A null search or a ServerRoleId of 0 gives 0, which the Where clause treats as any
            // role.
            var serverRoleId = osTemplateSearch?.ServerRoleId ?? 0;
            using (var scope = new UnitOfWorkScope())
            {
                // Ordering by Id gives the paging a fixed row order from call to call.
                var query = new UnitOfWork().Repository<VmOsTemplate>().Where(x => !x.IsDeleted && (serverRoleId == 0 || x.ServerRoleId == serverRoleId)).OrderBy(x => x.Id);
                // The first ToList runs the paged query before mapping, while TotalRecords counts
                // the whole filtered query rather than one page.
                var result = new VmOsTemplatesDto { VmOsTemplates = Page(query, osTemplateSearch).ToList().Select(ToDto).ToList(), TotalRecords = query.Count() };
                scope.Complete();
                return result;
            }
        }

        /// <summary>Adds the template when it has no id, else updates the one with its id.</summary>
        public VmOsTemplateDto AddUpdateOsTemplate(VmOsTemplateDto osTemplate)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VmOsTemplate>();
                // An id of 0 makes a new entity; any other id must match a non-deleted row, or
                // KeyNotFoundException is thrown before any field changes.
                var entity = osTemplate.OsTemplateId == 0 ? new VmOsTemplate() : repository.FirstOrDefault(x => x.Id == osTemplate.OsTemplateId && !x.IsDeleted);
                if (entity == null)
                    throw new System.Collections.Generic.KeyNotFoundException("OS template not found");
                entity.DisplayName = osTemplate.DisplayName;
                entity.OsTemplateName = osTemplate.OsTemplateName;
                entity.OsTemplateHardDiskPath = osTemplate.OsTemplateHardDiskPath;
                entity.OsType = osTemplate.OsType;
                entity.ServerRoleId = osTemplate.ServerRoleId;
                // The id from AddOrUpdate is written back into the caller's DTO, which is returned
                // as it is, so an insert hands back its new id.
                osTemplate.OsTemplateId = repository.AddOrUpdate(entity);
                scope.Complete();
                return osTemplate;
            }
        }

        public VmOsTemplateDto AddOsTemplate(VmOsTemplateDto osTemplate)
        {
            // Zeroing the id discards any id the caller sent, so this path always inserts.
            osTemplate.OsTemplateId = 0;
            return AddUpdateOsTemplate(osTemplate);
        }

        public VmOsTemplateDto UpdateOsTemplate(int osTemplateId, VmOsTemplateDto osTemplate)
        {
            // The id argument overrides the DTO's own id; passing 0 here inserts a new row instead
            // of updating.
            osTemplate.OsTemplateId = osTemplateId;
            return AddUpdateOsTemplate(osTemplate);
        }

        public VmOsTemplateDto GetOsTemplateDetails(int osTemplateId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var entity = new UnitOfWork().Repository<VmOsTemplate>().FirstOrDefault(x => x.Id == osTemplateId && !x.IsDeleted);
                scope.Complete();
                // A missing or soft-deleted id gives null rather than an exception.
                return entity == null ? null : ToDto(entity);
            }
        }

        public StatusDto DeleteOsTemplate(int osTemplateId, int apiUserId = 0)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VmOsTemplate>();
                var entity = repository.FirstOrDefault(x => x.Id == osTemplateId && !x.IsDeleted);
                if (entity != null)
                {
                    entity.IsDeleted = true;
                    // DeletedBy is 0 when the caller omits apiUserId.
                    entity.DeletedBy = apiUserId;
                    repository.Update(entity);
                }
                scope.Complete();
                // An id that is already deleted gives NotFound, because the lookup skips flagged
                // rows; the scope is completed in both cases.
                return entity == null ? Status(HttpStatusCode.NotFound, "OS template not found") : Status(HttpStatusCode.OK, null);
            }
        }

        private static VmOsTemplateDto ToDto(VmOsTemplate entity)
        {
            return new VmOsTemplateDto
            {
                OsTemplateId = entity.Id,
                DisplayName = entity.DisplayName,
                OsTemplateName = entity.OsTemplateName,
                OsTemplateHardDiskPath = entity.OsTemplateHardDiskPath,
                OsType = entity.OsType,
                ServerRoleId = entity.ServerRoleId
            };
        }
    }
}
