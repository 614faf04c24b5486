/*
 * Holds database connection details: server name, database name and user name.
 */
namespace BRARENEX.Workflow.Apis.Models.Diagnostic
{
    public class HcDatabaseConfigDto
    {
        public string DbServerName { get; set; }
        public string DbName { get; set; }
        public string DbServerUserName { get; set; }
    }
}
