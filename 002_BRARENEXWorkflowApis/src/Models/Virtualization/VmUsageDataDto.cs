/*
 * Describes one usage record of a virtual machine: user, cost, start and end times, row count and
 * charging state, plus inherited status fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    public class VmUsageDataDto : StatusDto
    {
        public int VmUsageDataId { get; set; }
        public int VirtualMachineId { get; set; }
        public int UserId { get; set; } 
        public decimal Cost { get; set; } 
        public DateTime StartTime { get; set; } 
        public DateTime EndTime { get; set; } 
        public int NumberOfRows { get; set; } 
        public DateTime ChargingDateTime { get; set; } 
        public bool IsCharged { get; set; }
        public string Flag { get; set; } 
        /// <summary>
        /// IgnoreDataMember leaves ApiUserId out of data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
