/*
 * Lists panel user permissions as fifteen members numbered 0 to 14 in order. The first six carry a
 * StringValue text, so moving one of them changes both its number and its text.
 */
namespace BRARENEX.Workflow.Apis.Helper.Enums
{
    public enum UsersPermissions
    {
        [StringValue("panelusers")]
        ManagePanelUsers,
        [StringValue("hostingplans")]
        ManagePlans,
        [StringValue("cfs")]
        ManageCfs,
        [StringValue("billingconfig")]
        ManageBilling,
        [StringValue("clustersettings")]
        ManageClusterSettings,
        [StringValue("servers")]
        ManageServers,
        /// <summary>
        /// The remaining nine members carry no StringValue attribute.
        /// </summary>
        ManageFunds,
        ManageFtpProvisioning,
        ManageWebsitesProvisioning,
        ManageDnsProvisioning,
        ManageDatabasesProvisioning,
        ManageOrganizationsProvisioning,
        ManageSharepointProvisioning,
        ManageCommServerProvisioning,
        ManageVirtualizationProvisioning
    }
}
