using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>
    /// Search filter for line addresses; zero ids and a null LineURI come through as defaults
    /// whenever a field is not posted.
    /// </summary>
    public class LineUriSearchModel : PaginationModel
    {

        public int LineURIId { get; set; }
        public int ServerRoleId { get; set; }

        public int OrganizationId { get; set; }

        public int UserId { get; set; }

        public string LineURI { get; set; }

        public bool UserOnly { get; set; }

        public bool NotUsed { get; set; }

        public LineUriSearchModel() { }

    }
}
