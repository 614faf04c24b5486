/*
 * Holds one database task record: its database, task name, file path, source and target server
 * ids, status text, audit dates and user ids, along with whatever StatusDto adds.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class DatabaseTaskDto : StatusDto
    {
        public int DatabaseTaskId { get; set; }

        [NonZero]
        public int DatabaseId { get; set; }

        [Required]
        public string TaskName { get; set; }

        public string DatabaseFilePath { get; set; }

        public int SourceServerId { get; set; }

        public int TargetServerId { get; set; }

        public string TaskStatus { get; set; }

        public DateTime DateAdded { get; set; }

        public DateTime DateModified { get; set; }
        /// <summary>
        /// RetryCount is excluded from data-contract serialization, so serializers that honor this
        /// attribute neither write nor read it.
        /// </summary>
        [IgnoreDataMember]
        public int RetryCount { get; set; }

        public int AddedBy { get; set; }

        public int ModifiedBy { get; set; }
    }
}
