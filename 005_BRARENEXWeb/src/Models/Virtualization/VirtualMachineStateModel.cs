namespace BRARENEX.Web.Models.Virtualization
{
    /// <summary>
    /// The various states a virtual machine can be in.
    /// </summary>
    public enum VirtualMachineStateModel
    {
        /// <summary>
        /// The values are fixed and not in sequential order. Convert between the enum and the
        /// number by value, never by position.
        /// </summary>
        Deleted = 0x8007,
        Migrating = 0x8004,
        Off = 3,
        Paused = 0x8000,
        Pausing = 0x8008,
        Reset = 10,
        Suspended = 0x8001,
        Saving = 0x8005,
        Saved = 6,
        Snapshotting = 0x8003,
        Started = 2,
        Starting = 0x8002,
        Stopping = 0x8006,
        Unknown = 0
    }
}
