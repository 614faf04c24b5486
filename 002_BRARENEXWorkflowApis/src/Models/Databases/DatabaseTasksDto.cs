/*
 * Result for a database task listing: the task list, its database id and a total record count.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class DatabaseTasksDto : StatusDto
    {
        public DatabaseTasksDto()
        {
        }

        /// <summary>
        /// This stays null unless assigned, because the constructor sets nothing.
        /// </summary>
        public IList<DatabaseTaskDto> DatabaseTasks { get; set; }
        public int DatabaseId { get; set; }
        public int TotalRecords { get; set; }
    }
}
