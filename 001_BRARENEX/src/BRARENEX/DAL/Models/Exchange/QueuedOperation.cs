namespace BRARENEX.DAL.Models.Exchange
{
    /// <summary>
    /// An Exchange operation that the public-folder routes queue for the Exchange sync to carry
    /// out: its type, module, the item and organization it works on, and its arguments
    /// (Data1..Data8). Kept as the data of a queued operation.
    /// </summary>
    public class QueuedOperation
    {
        public string ExchangeOpType { get; set; }
        public string QoStatus { get; set; }
        public string ModuleName { get; set; }
        public string SubModuleName { get; set; }
        public int ItemId { get; set; }
        public int PriorityId { get; set; }
        public int OrganizationId { get; set; }
        public int CreatedBy { get; set; }
        public string ServerName { get; set; }
        public string Data1 { get; set; }
        public string Data2 { get; set; }
        public string Data3 { get; set; }
        public string Data4 { get; set; }
        public string Data5 { get; set; }
        public string Data6 { get; set; }
        public string Data7 { get; set; }
        public string Data8 { get; set; }
    }
}

namespace BRARENEX.DAL.Models.Exchange.common
{
    public enum AutoOperationPriority
    {
        Immediate
    }

    public enum ModificationType
    {
        Add,
        Remove
    }

    public enum ExchangeRecipientType
    {
        AcceptedSenders,
        RejectedSenders
    }

    public enum ExchRecipientAddressType
    {
        Email
    }
}
