/*
 * Result for an instance-to-user listing: a list of SqlInstanceToUserDto records and a total
 * count, with the list null until assigned.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class InstancesToUsersModel : StatusDto
    {
        public InstancesToUsersModel()
        {
        }

        public IList<SqlInstanceToUserDto> SqlInstancesToUsers { get; set; }
        public int TotalRecords { get; set; }
    }
}
