using BRARENEX.Web.Models.Organizations;

namespace BRARENEX.Web.Models.SharePoint
{
    /// <summary>A SharePoint organization as the API adds it (POST organizations/sharepoint).</summary>
    public class SharePointOrganizationModel : OrganizationModel
    {
    }
}
