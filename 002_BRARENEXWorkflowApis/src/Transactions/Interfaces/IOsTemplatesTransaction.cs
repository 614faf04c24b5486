/*
 * Declares the operations on virtual machine OS templates: search, add, update, combined
 * add-or-update, read by id and delete.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOsTemplatesTransaction
    {
        VmOsTemplatesDto GetAllOsTemplates(VmOsTemplateSearchDto osTemplateSearch);

        VmOsTemplateDto AddUpdateOsTemplate(VmOsTemplateDto osTemplate);

        VmOsTemplateDto AddOsTemplate(VmOsTemplateDto osTemplate);

        VmOsTemplateDto UpdateOsTemplate(int osTemplateId, VmOsTemplateDto osTemplate);

        VmOsTemplateDto GetOsTemplateDetails(int osTemplateId);

        /// <summary>
        /// apiUserId is optional and is 0 when omitted.
        /// </summary>
        StatusDto DeleteOsTemplate(int osTemplateId, int apiUserId = 0);
    }
}
