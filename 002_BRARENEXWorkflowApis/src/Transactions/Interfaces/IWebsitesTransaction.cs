using BRARENEX.Workflow.Apis.Models.Website;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for the websites of the panel, with the members its callers use.
    /// </summary>
    public interface IWebsitesTransaction
    {
        /// <summary>Null when there is no website of that id.</summary>
        WebsiteDto GetWebsiteDetails(int websiteId);

        /// <summary>The website's row; null when there is no website of that id.</summary>
        BRARENEX.DAL.Entities.Website GetEntityById(int websiteId);

        // As ServicesController (the scheduled services) calls them
        Models.Shared.StatusDto ProcessWebsiteMove();
        Models.Shared.StatusDto DeleteMovedWebsite();
        Models.Shared.StatusDto RenewAllAutomatedSsl(int daysBefore);
    }
}
