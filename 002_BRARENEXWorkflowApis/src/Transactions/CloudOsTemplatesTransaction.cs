/*
 * Serves list, add, update, detail and delete for cloud OS templates through private helpers that
 * take a cloud type. A null cloud type means any cloud, while the Amazon and Azure entry points
 * pass their constant, so an id from the other cloud is treated as missing. Deletion is soft,
 * setting IsDeleted, and every lookup and list skips deleted rows. A missing template makes Save
 * and Delete throw KeyNotFoundException, whereas Details answers null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The operating system images of the public clouds (CloudOsTemplate rows), each kept under
    /// its cloud: Amazon or Azure.
    /// </summary>
    public class CloudOsTemplatesTransaction : TransactionBase, ICloudOsTemplatesTransaction
    {
        /// <summary>
        /// Written into CloudType by the matching Add method and compared against it on every
        /// lookup and list.
        /// </summary>
        private const string Amazon = "Amazon";
        private const string Azure = "Azure";

        public CloudOsTemplatesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public CloudOsTemplatesDto ListCloudOsTemplates(CloudOsTemplateSearchDto osTemplateSearch) => List(null, osTemplateSearch);
        /// <summary>
        /// With a null cloud type, id 0 creates a template whose CloudType stays null, which
        /// neither the Amazon nor the Azure list shows.
        /// </summary>
        public CloudOsTemplateDto AddUpdateCloudOsTemplate(CloudOsTemplateDto osTemplate) => Save(null, osTemplate.CloudOsTemplateId, osTemplate);
        public CloudOsTemplateDto GetCloudOsTemplateDetails(int cloudOSTemplateId) => Details(null, cloudOSTemplateId);
        public StatusDto DeleteCloudOsTemplate(int cloudOSTemplateId, int apiUserId) => Delete(null, cloudOSTemplateId, apiUserId);

        public CloudOsTemplatesDto ListAmazonOsTemplates(CloudOsTemplateSearchDto osTemplateSearch, int apiUserId) => List(Amazon, osTemplateSearch);
        /// <summary>
        /// Always creates, whatever template id the DTO carries.
        /// </summary>
        public CloudOsTemplateDto AddAmazonOsTemplate(CloudOsTemplateDto osTemplate, int apiUserId) => Save(Amazon, 0, osTemplate);
        public CloudOsTemplateDto UpdateAmazonOsTemplate(int cloudOsTemplateId, CloudOsTemplateDto osTemplate, int apiUserId) => Save(Amazon, cloudOsTemplateId, osTemplate);
        public CloudOsTemplateDto GetAmazonOsTemplateDetails(int cloudOsTemplateId, int apiUserId) => Details(Amazon, cloudOsTemplateId);
        public StatusDto DeleteAmazonOsTemplate(int cloudOsTemplateId, int apiUserId) => Delete(Amazon, cloudOsTemplateId, apiUserId);

        public CloudOsTemplatesDto ListAzureOsTemplates(CloudOsTemplateSearchDto osTemplateSearch, int apiUserId) => List(Azure, osTemplateSearch);
        public CloudOsTemplateDto AddAzureOsTemplate(CloudOsTemplateDto osTemplate, int apiUserId) => Save(Azure, 0, osTemplate);
        public CloudOsTemplateDto UpdateAzureOsTemplate(int cloudOsTemplateId, CloudOsTemplateDto osTemplate, int apiUserId) => Save(Azure, cloudOsTemplateId, osTemplate);
        public CloudOsTemplateDto GetAzureOsTemplateDetails(int cloudOsTemplateId, int apiUserId) => Details(Azure, cloudOsTemplateId);
        public StatusDto DeleteAzureOsTemplate(int cloudOsTemplateId, int apiUserId) => Delete(Azure, cloudOsTemplateId, apiUserId);

        /// <summary>
        /// Always goes through the Amazon lookup, so an Azure template id answers NotFound.
        /// </summary>
        public VHDDetailsDto InspectDisk(int cloudOsTemplateId, int apiUserId) => InspectAmazonDisk(cloudOsTemplateId);

        /// <summary>
        /// An Amazon image has no disk file that the panel can open: the answer names the image
        /// and says that its disk is not inspected here.
        /// </summary>
        public VHDDetailsDto InspectAmazonDisk(int clouOSTemplateId)
        {
            var template = Details(Amazon, clouOSTemplateId);
            return template == null
                ? new VHDDetailsDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "OS template not found" }
                : new VHDDetailsDto { Path = template.CloudOsTemplateName, Code = ((int)HttpStatusCode.NotImplemented).ToString(), Message = "Amazon images are not inspected" };
        }

        private static CloudOsTemplatesDto List(string cloudType, CloudOsTemplateSearchDto search)
        {
            var osType = search?.OsType;
            using (var scope = new UnitOfWorkScope())
            {
                // A null search means no OS filter, and ordering by Id gives paging a stable
                // order.
                var query = new UnitOfWork().Repository<CloudOsTemplate>().Where(x => !x.IsDeleted && (cloudType == null || x.CloudType == cloudType) && (osType == null || x.OsType == osType)).OrderBy(x => x.Id);
                // TotalRecords counts every matching row of the unpaged query.
                var result = new CloudOsTemplatesDto { CloudOsTemplates = Page(query, search).ToList().Select(ToDto).ToList(), TotalRecords = query.Count(), Success = true };
                scope.Complete();
                return result;
            }
        }

        private static CloudOsTemplate Find(Repository<CloudOsTemplate> repository, string cloudType, int id)
        {
            // Deleted rows and rows of another cloud are treated as not found.
            return repository.FirstOrDefault(x => x.Id == id && !x.IsDeleted && (cloudType == null || x.CloudType == cloudType));
        }

        private static CloudOsTemplateDto Save(string cloudType, int id, CloudOsTemplateDto osTemplate)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<CloudOsTemplate>();
                // Id 0 builds a new entity for this cloud. Any other id must resolve through Find,
                // or the save throws.
                var entity = id == 0 ? new CloudOsTemplate { CloudType = cloudType } : Find(repository, cloudType, id);
                if (entity == null)
                    throw new KeyNotFoundException("OS template not found");
                entity.DisplayName = osTemplate.DisplayName;
                entity.OsTemplateName = osTemplate.CloudOsTemplateName;
                entity.OsType = osTemplate.OsType;
                entity.OsVersion = osTemplate.OsVersion;
                entity.OrgId = osTemplate.OrgId;
                // The returned id is written back into the caller's DTO, which is also the answer.
                osTemplate.CloudOsTemplateId = repository.AddOrUpdate(entity);
                scope.Complete();
                return osTemplate;
            }
        }

        private static CloudOsTemplateDto Details(string cloudType, int id)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var entity = Find(new UnitOfWork().Repository<CloudOsTemplate>(), cloudType, id);
                scope.Complete();
                return entity == null ? null : ToDto(entity);
            }
        }

        private static StatusDto Delete(string cloudType, int id, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<CloudOsTemplate>();
                var entity = Find(repository, cloudType, id);
                if (entity == null)
                    throw new KeyNotFoundException("OS template not found");
                // A second delete of the same id throws, because Find skips deleted rows.
                entity.IsDeleted = true;
                entity.DeletedBy = apiUserId;
                repository.Update(entity);
                scope.Complete();
                return Status(HttpStatusCode.OK, null);
            }
        }

        private static CloudOsTemplateDto ToDto(CloudOsTemplate entity)
        {
            return new CloudOsTemplateDto
            {
                CloudOsTemplateId = entity.Id,
                DisplayName = entity.DisplayName,
                CloudOsTemplateName = entity.OsTemplateName,
                OsType = entity.OsType,
                OsVersion = entity.OsVersion,
                OrgId = entity.OrgId,
                Success = true
            };
        }
    }
}
