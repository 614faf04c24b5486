/*
 * Declares resource operations: searching, adding, updating and deleting resources and reading
 * their details. It also manages base OS types, reads the settings for adding local, Azure or
 * Amazon virtual machines, checks a resource name per owner, and looks up text by key and culture.
 */
using BRARENEX.Workflow.Apis.Models.Resource;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Organization;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IResourceTransaction
    {
        ResourcesDto GetAllResources(ResourceSearchDto resourceSearchDetails);

        ResourceComponentDto GetAllResourceComponentProps(BaseOsSearchDto baseOsType);

        AddUpdateResourceDto AddResource(AddUpdateResourceDto resource);

        StatusDto UpdateResource(AddUpdateResourceDto vlan);

        StatusDto DeleteResource(int userId, int apiUserId);

        /// <summary>
        /// isComposite is false when omitted.
        /// </summary>
        ResourceDto GetResourceDetails(int resourceId, int ownerId, bool isComposite = false);

        ResourceDto GetResourcBasiceDetails(int resourceId);

        BaseOsTypesDto GetBaseOsTypesList();

        StatusDto DeleteBaseOsType(int baseOsTypeId, int apiUserId);

        BaseOsTypeDto GetBaseOsTypeDetails(int resourceCompId);

        /// <summary>
        /// flag is optional.
        /// </summary>
        BaseOsTypeDto AddUpdateBaseOsType(BaseOsTypeDto baseOsTyeDetails, string flag = "");

        VmAddSettingsDto GetSettingsForAddingVm(int ownerId);

        CloudVmAddSettingsDto GetAzureSettingsForAddingVm(int ownerId, int organizationId);

        CloudVmAddSettingsDto GetAmazonSettingsForAddingVm(int ownerId);

        StatusDto IsResourceNameAvailable(string resourceName, int ownerId);

        /// <summary>The text of the key in the culture (the API holds no texts: the key itself).</summary>
        string GetByKeyAndCulture(string key, string culture);
    }
}
