/*
 * Virtual machine states with explicit numbers, so reordering the members changes no value.
 */
namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    public enum VirtualMachineStateDto
    {
        Deleted = 32775,
        Migrating = 32772,
        Off = 3,
        Paused = 32768,
        Pausing = 32776,
        Reset = 10,
        Suspended = 32769,
        Saving = 32773,
        Saved = 6,
        Snapshotting = 32771,
        Started = 2,
        Starting = 32770,
        Stopping = 32774,
        /// <summary>
        /// Zero is the value a default-initialized field of this enum holds.
        /// </summary>
        Unknown = 0
    }
}
