/*
 * Creates, updates, reads, soft-deletes and lists CResourceResource records and their resource
 * components through the shared UnitOfWork, with AutoMapper moving data between the DTOs and the
 * entities. Add and update both run ValidateCResource first, stamp the components they touch with
 * who overrode them and the current UTC time in round-trip "o" form, and store a SHA-256 checksum
 * of any payload schema before a single SaveChanges. The detail read and the delete both ignore
 * rows whose InActive flag is set, and the delete sets that flag instead of removing the row.
 * Listing takes its filtered rows from GetCResources, pages them in memory and echoes back the
 * filters used. The private helpers turn the XML elements of a QuotaViolationException into a
 * violation report.
 */
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.DAL.Core.Exceptions;
using BRARENEX.DAL.Core.UnitOfWorks;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Extensions;
using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using X = BRARENEX.Common.Helpers.GeneralHelper;
using System.Xml.Linq;
using AutoMapper;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class CResourceTransaction : TransactionBase, ICResourceTransaction
    {
        #region Add
        /// <summary>
        /// Validation runs before any mapping, so an invalid DTO leaves the unit of work untouched;
        /// the returned DTO is mapped from the entity that AddAndReturn hands back, not from the
        /// input.
        /// </summary>
        public CResourceDto AddCResource(CResourceDto cResourceDetails)
        {
            // Validate CResource
            ValidateCResource(cResourceDetails);
            var resourceItem = AutoMapper.Mapper.Map<CResourceDto, CResourceResource>(cResourceDetails);
            // ToList is needed because ForEach is a List method; every component gets the creator
            // as OverridenBy, and each reads the clock itself, so their times can differ by a few
            // ticks.
            resourceItem.CResourceResourceComponents.ToList().ForEach(rrc => { rrc.OverridenBy = cResourceDetails.CreatedBy; rrc.OverridenTime = DateTime.UtcNow.ToString("o"); });

            // A null schema skips the hash, leaving PayloadSchemaChecksum as the mapping set it.
            if (resourceItem.PayloadSchema != null)
                resourceItem.PayloadSchemaChecksum = GeneralHelper.ToSHA256(resourceItem.PayloadSchema);

            var entity = this.UnitOfWork.AddAndReturn(resourceItem);

            // The add and the component stamps reach the database together in this one call.
            this.UnitOfWork.SaveChanges();
            return entity.ToCResourceDto();
        }
        /// <summary>
        /// Brings the stored components in line with the incoming list: stored ones whose Id is
        /// absent from it are deleted, incoming ones with a ResourceSequence update the stored row
        /// of the same Id or are added, and incoming ones without a sequence are left as stored.
        /// For example, stored Ids 1, 2, 3 against incoming 2 (sequence 1), 3 (no sequence) and a
        /// new component with sequence 2 whose Id matches no stored row deletes 1, updates 2,
        /// leaves 3 and adds the new one.
        /// </summary>
        public UpdateCResourceDto UpdateCResource(UpdateCResourceDto cResourceDetails)
        {
            // Validate CResource
            ValidateCResource(cResourceDetails.CResourceDetails);
            // The checksum is written into the DTO before mapping, so both the entity passed to
            // Update and the returned CResourceDetails carry it.
            if (cResourceDetails.CResourceDetails.PayloadSchema != null)
                cResourceDetails.CResourceDetails.PayloadSchemaChecksum = GeneralHelper.ToSHA256(cResourceDetails.CResourceDetails.PayloadSchema);
            this.UnitOfWork.Update(AutoMapper.Mapper.Map<CResourceDto, CResourceResource>(cResourceDetails.CResourceDetails));
            var modifiedResources = new List<CResourceResourceDto>();

            var resequenceResourceComponents = Mapper.Map<List<CResourceResourceComponentDto>, List<CResourceResourceComponent>>(cResourceDetails.CResourceDetails.CResourceResourceComponents);
            // UpdatedResources go from DTO to entity and back through ToCResourceResourceDtoList;
            // they are only handed back to the caller, and this method writes nothing for them.
            modifiedResources = Mapper.Map<List<CResourceResourceDto>, List<CResourceResource>>(cResourceDetails.UpdatedResources).ToCResourceResourceDtoList();

            // When the component mapping yields null the whole sync is skipped, so no stored
            // component is deleted.
            if (resequenceResourceComponents != null)
            {
                // remove old resource components
                var oldResourceComponents = this.UnitOfWork.Find<CResourceResourceComponent>(r => r.CResourceId == cResourceDetails.CResourceDetails.Id).ToList();
                foreach (var oldResourceComponent in oldResourceComponents)
                {
                    // Matching is by Id only; a stored component that is in the incoming list
                    // survives even if the incoming copy has no sequence.
                    if (!resequenceResourceComponents.Any(r => r.Id == oldResourceComponent.Id))
                    {
                        this.UnitOfWork.Delete<CResourceResourceComponent>(r => r.Id == oldResourceComponent.Id);
                    }
                }

                // resequence resource components
                foreach (var resourceComponent in resequenceResourceComponents)
                {
                    if (resourceComponent.ResourceSequence.HasValue)
                    {
                        resourceComponent.OverridenBy = cResourceDetails.UpdatedBy;
                        resourceComponent.OverridenTime = DateTime.UtcNow.ToString("o");

                        // resource component with sequence already exist                    
                        var existResourceComponent = this.UnitOfWork.FindSingle<CResourceResourceComponent>(r => r.Id == resourceComponent.Id);
                        // Only the sequence links and the override stamp are copied onto the
                        // stored row; its other columns keep their stored values.
                        if (existResourceComponent != null)
                        {
                            existResourceComponent.ResourceSequence = resourceComponent.ResourceSequence;
                            existResourceComponent.NextSequence = resourceComponent.NextSequence;
                            existResourceComponent.PreviousSequence = resourceComponent.PreviousSequence;

                            existResourceComponent.OverridenBy = resourceComponent.OverridenBy;
                            existResourceComponent.OverridenTime = resourceComponent.OverridenTime;
                            this.UnitOfWork.Update(existResourceComponent);
                        }
                        else
                        {
                            // No stored row has this Id, so the incoming component is inserted
                            // with its own values plus the stamp set above.
                            this.UnitOfWork.Add(resourceComponent);
                        }
                    }
                }
            }

            // One SaveChanges commits the resource update, the deletions, the sequence updates and
            // the inserts together.
            this.UnitOfWork.SaveChanges();
            return new UpdateCResourceDto()
            {
                CResourceDetails = cResourceDetails.CResourceDetails,
                UpdatedResources = modifiedResources
            };
        }
        #endregion
        /// <summary>
        /// All resources are loaded through GetAllResource and searched in memory; a missing Id and
        /// an InActive row both end in ResourceNotFoundException.
        /// </summary>
        public CResourceDto GetCResourceDetails(int cResourceId)
        {
            // Get CResource
            var allResource = this.UnitOfWork.GetAllResource();
            var cResource = allResource.Find(y => y.Id == cResourceId && !y.InActive);

            if (cResource == null)
            {
                throw new ResourceNotFoundException($"CResourceResource '{cResourceId}' not found.");
            }

            // Map CResource into CResourceDto
            var cResourceDto = AutoMapper.Mapper.Map<CResourceResource, CResourceDto>(cResource);

            #region Group Resource Components
            List<CResourceResourceComponentDto> groupedResourceComponent = null;

            var resourceComponents = this.GetAllResourceResourceComponents(cResourceId);

            // group resource components
            if (resourceComponents?.Count() > 0)
            {
                // One component with ResourceSequence, NextSequence, PreviousSequence and
                // OverridenTime all set switches the whole list to this ordering: latest
                // OverridenTime first, then OrganizationalImportance ascending, then type name,
                // sequence and next sequence descending. Otherwise importance comes first,
                // descending, then OverridenTime and type name descending.
                if (resourceComponents.Any(rc => rc.ResourceSequence != null && rc.NextSequence != null && rc.PreviousSequence != null && rc.OverridenTime != null))
                {
                    groupedResourceComponent = resourceComponents.OrderByDescending(x => x.OverridenTime).ThenBy(z => z.OrganizationalImportance).ThenByDescending(c => c.ResourceTypeName).ThenByDescending(r => r.ResourceSequence).ThenByDescending(n => n.NextSequence).ToList();
                }
                else
                {
                    groupedResourceComponent = resourceComponents.OrderByDescending(z => z.OrganizationalImportance).ThenByDescending(x => x.OverridenTime).ThenByDescending(c => c.ResourceTypeName).ToList();
                }
            }

            // With no components this stays null rather than an empty list.
            cResourceDto.CResourceResourceComponents = groupedResourceComponent;
            #endregion

            return cResourceDto;
        }

        /// <summary>
        /// The row stays in the table: InActive becomes true and IsActive false. A missing or
        /// already inactive row gives Success false with a message instead of an exception.
        /// </summary>
        public StatusDto DeleteCResource(int cResourceId, int apiUserId)
        {
            var cResource = this.UnitOfWork.Find<CResourceResource>(r => r.Id == cResourceId && !r.InActive).FirstOrDefault();
            if (cResource != null)
            {
                cResource.InActive = true;
                cResource.IsActive = false;
                this.UnitOfWork.Update(cResource);
                this.UnitOfWork.SaveChanges();

                return new StatusDto()
                {
                    Success = true
                };
            }

            return new StatusDto()
            {
                Success = false,
                Message = "No Resource found"
            };
        }

        /// <summary>
        /// Counts and pages in memory after GetCResources has filtered. With PageSize 10 and
        /// PageNumber 3 it skips 20 rows and takes 10; a PageNumber of 0 or less gives the first
        /// page, and PageSize 0 gives an empty page while TotalFilteredResourceCount still counts
        /// every match.
        /// </summary>
        public CResourcesDto GetAllCResources(CResourceSearchDto searchDetails)
        {
            var cResourcesdto = new CResourcesDto();
            List<CResourceResource> cResources;

            cResources = this.GetCResources(searchDetails);

            // final result wihtout paging
            var cResourcesListTotalNoPageing = cResources.ToCResourceDtoList();

            // final result with paging
            cResourcesdto.TotalFilteredResourceCount = cResourcesListTotalNoPageing.Count;

            //Update paging
            cResourcesdto.CResources = cResourcesListTotalNoPageing
                .Skip(searchDetails.PageSize * (searchDetails.PageNumber > 0 ? searchDetails.PageNumber - 1 : 0))
                .Take(searchDetails.PageSize)
                .ToList();

            // Total CResources in DB without filter
            if (cResources != null && cResources.Count != 0)
            {
                // TotalCResourceCount is computed only when the filter found something, otherwise
                // it is 0. With a ParentId it counts the active, not InActive rows under that
                // parent; without one it counts such top-level rows whose type code is not
                // "ADHOC".
                if (searchDetails.ParentId != null)
                {
                    cResourcesdto.TotalCResourceCount = this.UnitOfWork.All<CResourceResource>(searchDetails.TimezoneMinutesOffset).Where(x => x.IsActive == true && x.ParentId == searchDetails.ParentId && x.InActive == false).ToList().Count;
                }
                else
                {
                    cResourcesdto.TotalCResourceCount = this.UnitOfWork.All<CResourceResource>(searchDetails.TimezoneMinutesOffset).Where(r => r.IsActive == true && r.ParentId == null && r.InActive == false && r.CResourceTypeResourceTypeCode != "ADHOC").ToList().Count;
                }
            }
            else
                cResourcesdto.TotalCResourceCount = 0;

            // Filter(returning) Parameters
            if (!string.IsNullOrWhiteSpace(searchDetails.ResourceTypeCode))
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "ResourceTypeCode", searchDetails.ResourceTypeCode } });

            // Each echoed filter is its own one-pair NameValueCollection. NameKeyword takes
            // precedence; SearchByNameKeyword is echoed under the same "NameKeyword" key only when
            // NameKeyword is blank and SearchByNameOnly is true.
            if (!string.IsNullOrWhiteSpace(searchDetails.NameKeyword))
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "NameKeyword", searchDetails.NameKeyword } });

            else if (!string.IsNullOrWhiteSpace(searchDetails.SearchByNameKeyword) && searchDetails.SearchByNameOnly == true)
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "NameKeyword", searchDetails.SearchByNameKeyword } });

            if (!string.IsNullOrWhiteSpace(searchDetails.ResourceComponentTypeCode))
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "ResourceComponentTypeCode", searchDetails.ResourceComponentTypeCode } });

            if (!string.IsNullOrWhiteSpace(searchDetails.ResourceComponentOverridenValue))
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "ResourceComponentOverridenValue", searchDetails.ResourceComponentOverridenValue } });

            if (!string.IsNullOrWhiteSpace(searchDetails.ResourceComponentOverridenValueKeyword))
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "ResourceComponentOverridenValueKeyword", searchDetails.ResourceComponentOverridenValueKeyword } });

            // This filter is echoed whenever it is set, as its ToString text, unlike the string
            // filters, which are skipped when blank.
            if (searchDetails.NotEnoughResourceFilter != null)
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "NotEnoughResourceFilter", searchDetails.NotEnoughResourceFilter.ToString() } });

            
            return cResourcesdto;
        }

        /// <summary>
        /// To fill the provisioning items in the provisioning item list.
        /// </summary>
        public ProvisioningConfigItemsDto GetprovisioningItemConfiguration(int cResourceId)
        {
            ProvisioningConfigItemsDto provisioningConfigurationItems = new ProvisioningConfigItemsDto();
            // Looks up the single provisioning config item of the resource; when the mapping gives
            // null, BusinessRuleViolationException is thrown instead of returning null.
            var provConfigItem=this.UnitOfWork.FindSingle<PackagesManagement_ResourceProvisioningConfigItemEntity>(x => x.ResourceId == cResourceId);
            provisioningConfigurationItems = Mapper.Map<ProvisioningConfigItemsDto>(provConfigItem);

            if (provisioningConfigurationItems != null)
                return provisioningConfigurationItems;
            else
                throw new BusinessRuleViolationException("No provisioning item");
        }
        #region private helpers
        private void FillQuotaViolationReport(BRARENEX.DAL.Core.Exceptions.QuotaViolationException exception, ref BRARENEX.Workflow.Apis.Models.Shared.ResourceQtyViolationReportDto report)
        {
            // Each violation element becomes a ResourceQtyViolationDto through ToViolation; the
            // message and custom error are always the report type's defaults.
            report.ViolationReports = exception.ViolationReports.Select(this.ToViolation).ToList();
            report.Message = ResourceQtyViolationReportDto.DefaultMessage;
            report.CustomErrorEvent = ResourceQtyViolationReportDto.DefaultCustomError;
        }

        private ResourceQtyViolationAffacteesDto ToViolationAffectee(XElement element)
        {
            // An absent attribute reads as null, since the explicit string conversion of a null
            // XAttribute gives null.
            return new ResourceQtyViolationAffacteesDto
            {
                ResourceTitle = (string)element.Attribute(Framework.ReqQtyViolationAffectedAttrname_RTY),
                ResourceTypeTitle = (string)element.Attribute(Framework.ReqQtyViolationAffectedAttrname_RCTY)
            };
        }

        private ResourceQtyViolationDto ToViolation(XElement element)
        {
            // The quantity attributes use the explicit int conversion, which throws on an absent
            // attribute, so both must be present. The violation type text goes from screaming to
            // Pascal syntax, and a missing affected element leaves Affectees as an empty sequence
            // through the ?. and ?? chain.
            return new ResourceQtyViolationDto
            {
                Quantity = (int)element.Attribute(Framework.ReqQtyViolationAttrname_QTY),
                AvailableQuantity = (int)element.Attribute(Framework.ReqQtyViolationAttrname_AQTY),
                ResourceComponentType = (string)element.Attribute(Framework.ReqQtyViolationAttrname_RCTY),
                ViolationType = ((string)element.Attribute(Framework.ReqQtyViolationAttrname_VTY)).ChangeSyntax(new ViolationTypeTransylvania().Tag, EnumHelper.EnumSyntax.Screaming, EnumHelper.EnumSyntax.Pascal),
                Affectees = element.Element(Framework.ReqQtyViolationAffectedElemname)?.With(this.ToViolationAffectee).Yield() ?? Enumerable.Empty<ResourceQtyViolationAffacteesDto>()
            };
        }
        #endregion
    }
}
