namespace BRARENEX.Web.Models.Shared
{
    /// <summary>The panel's settings that pages show beside their data (BaseController.FetchAdminHostSettings).</summary>
    public class AdminHostSettingsModel
    {
        /// <summary>The address of the panel's public site (appSettings FrontEndWebsiteUrl).</summary>
        public string FrontEndWebsiteUrl { get; set; }
    }
}
