namespace BRARENEX.Workflow.Apis.Command.QueuedOperation
{
    /// <summary>A step of a revert-user operation (3001) as its details show it: what it does and its state.</summary>
    public class JsonSerilaizeMultiple3001
    {
        public string Operation { get; set; }
        public string Status { get; set; }
    }

    /// <summary>A step of a restore operation (3002) as its details show it: what it does and its state.</summary>
    public class JsonSerilaizeMultiple3002
    {
        public string Operation { get; set; }
        public string Status { get; set; }
    }
}
