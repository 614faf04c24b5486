/*
 * A list of Active Directory objects under the name Users, carrying a status.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class ActiveDirectoryUsersListDto : StatusDto
    {
        public IList<AdObjectDto> Users { get; set; }
    }
}
