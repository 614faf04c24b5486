/*
 * Returns database names together with inherited status members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class ImportDatabasesDto : StatusDto
    {
        /// <summary>
        /// Creating the list here keeps Databases non-null when no names are added.
        /// </summary>
        public ImportDatabasesDto()
        {
            Databases = new List<string>();
        }
        public IList<string> Databases { get; set; }
    }
}
