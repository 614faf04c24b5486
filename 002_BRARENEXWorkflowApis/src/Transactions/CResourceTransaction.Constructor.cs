using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core.Exceptions;
using BRARENEX.DAL.Core.UnitOfWorks;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The part of CResourceTransaction that the container needs to build it (the DNS, databases,
    /// mail domains and websites controllers take an ICResourceTransaction), and what its
    /// first-commit members (CResourceTransaction.cs) call: the unit of work of the catalogue
    /// resources, the validation, the search and the components of an entry.
    /// </summary>
    public partial class CResourceTransaction : TransactionBase, ICResourceTransaction
    {
        public CResourceTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private ResourceUnitOfWork UnitOfWork { get; } = new ResourceUnitOfWork();

        /// <summary>An entry is given, and its composite's name is not another active entry's of the same owner.</summary>
        private void ValidateCResource(CResourceDto cResourceDetails)
        {
            if (cResourceDetails == null || cResourceDetails.Id < 0)
                throw new BusinessRuleViolationException("The resource is missing.");
            if (UnitOfWork.GetAllResource().Any(r => r.Id != cResourceDetails.Id && r.ParentId == null && !r.InActive
                && r.CResource.OwnerId == cResourceDetails.OwnerId && r.CResource.FriendlyName == cResourceDetails.FriendlyName))
                throw new BusinessRuleViolationException($"A composite resource named '{cResourceDetails.FriendlyName}' already exists.");
        }

        /// <summary>The active entries under the parent searched (top level: no parent), filtered by type and by their composite's name.</summary>
        private List<CResourceResource> GetCResources(CResourceSearchDto searchDetails)
        {
            var keyword = !string.IsNullOrWhiteSpace(searchDetails.NameKeyword) ? searchDetails.NameKeyword
                : searchDetails.SearchByNameOnly == true ? searchDetails.SearchByNameKeyword : null;
            return UnitOfWork.GetAllResource().Where(r => r.IsActive && !r.InActive && r.ParentId == searchDetails.ParentId
                && (string.IsNullOrWhiteSpace(searchDetails.ResourceTypeCode) || r.CResourceTypeResourceTypeCode == searchDetails.ResourceTypeCode)
                && (keyword == null || (r.CResource?.FriendlyName ?? "").Contains(keyword))
                && (string.IsNullOrWhiteSpace(searchDetails.ResourceComponentTypeCode) || r.CResourceResourceComponents.Any(c => c.ResourceTypeName == searchDetails.ResourceComponentTypeCode))).ToList();
        }

        private List<CResourceResourceComponentDto> GetAllResourceResourceComponents(int cResourceId)
        {
            return AutoMapper.Mapper.Map<List<CResourceResourceComponentDto>>(UnitOfWork.Find<CResourceResourceComponent>(c => c.CResourceId == cResourceId).ToList());
        }
    }
}
