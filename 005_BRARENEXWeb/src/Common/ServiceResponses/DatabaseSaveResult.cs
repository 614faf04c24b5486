using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceResponses
{
    /// <summary>The database that a save added or changed, with the API's message ("Duplicate" when the name is taken).</summary>
    public class DatabaseSaveResult : StatusModel
    {
        public int DatabaseId { get; set; }
    }
}
