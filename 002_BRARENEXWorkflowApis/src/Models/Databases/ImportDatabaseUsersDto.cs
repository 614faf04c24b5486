/*
 * Returns database login names together with inherited status members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class ImportDatabaseUsersDto : StatusDto
    {
        /// <summary>
        /// Creating the list here keeps DatabaseLogin non-null when no logins are added.
        /// </summary>
        public ImportDatabaseUsersDto()
        {
            DatabaseLogin = new List<string>();
        }
        public IList<string> DatabaseLogin { get; set; }
    }
}
