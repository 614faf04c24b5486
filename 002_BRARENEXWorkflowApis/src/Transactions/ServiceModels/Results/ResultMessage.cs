namespace BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results
{
    public enum ResultType
    {
        Successful,
        Error,
        NotExist,
        NotAllowed
    }

    /// <summary>The outcome of a change: its type, a message, and the id of the row it touched.</summary>
    public class ResultMessage
    {
        public ResultType Type { get; set; }

        public string Message { get; set; }

        public int RefrenceId { get; set; }
    }
}
