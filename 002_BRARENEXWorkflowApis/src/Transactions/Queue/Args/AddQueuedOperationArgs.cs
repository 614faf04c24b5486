namespace BRARENEX.Workflow.Apis.Transactions.Queue.Args
{
    /// <summary>The commands that a queued operation of an organization carries.</summary>
    public enum QueuedCommands
    {
        UpdateJournalRule = 1
    }

    /// <summary>A queued operation of an organization: the command, the Exchange server it is for and its arguments.</summary>
    public class AddQueuedOperationArgs
    {
        public int OrganizationId { get; set; }

        public QueuedCommands QueueCommand { get; set; }

        public int ExchangeServerId { get; set; }

        public object Arguments { get; set; }
    }
}
