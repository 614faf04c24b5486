namespace BRARENEX.Web.Common.Enums
{
    /// <summary>What a server page does with its model.</summary>
    public enum Actions
    {
        Add,
        Edit
    }

    /// <summary>How the panel controls a server: by hand or through its agent (Auto).</summary>
    public enum AdminControlMethod
    {
        Manual = 0,
        Auto = 1
    }

    /// <summary>The kinds of log entries.</summary>
    public enum LogCatType
    {
        Server = 1
    }

    /// <summary>The kinds of database orchestration.</summary>
    public enum OrchType
    {
        DedicatedMsSql = 1
    }
}
