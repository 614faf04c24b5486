namespace BRARENEX.Web.Models.Skype
{
    // The models of the Skype organization and response-queue clients (no page calls them); the
    // clients read no member of them.

    public class SkypeOrganizationSearchModel
    {
    }

    public class SkypeOrganizationsModel
    {
    }

    public class SkypeOrganizationModel
    {
    }

    public class SkypeQueueSearchModel
    {
    }

    public class SkypeQueueListModel
    {
    }

    public class SkypeQueueModel
    {
    }
}
