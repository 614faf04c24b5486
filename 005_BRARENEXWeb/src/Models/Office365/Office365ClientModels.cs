namespace BRARENEX.Web.Models.Office365
{
    // The models of the Office 365 distribution-list and public-folder clients (no page calls
    // them), with the members the clients read.

    public class Office365DistributionListsModel
    {
    }

    public class Office365DistributionListSearchModel
    {
    }

    public class Office365DistributionListAdminModel
    {
    }

    public class Office365DistributionListAdvancePropertiesModel
    {
    }

    public class Office365DistributionListEmailAddressesModel
    {
    }

    public class Office365DistributionListEmailAddressModel
    {
    }

    public class Office365PublicFolderModel
    {
    }

    public class Office365PublicFoldersModel
    {
    }

    public class Office365PublicFolderSearchModel
    {
    }

    /// <summary>A public folder's general properties (office365/public-folders/{id}/general-properties).</summary>
    public class UpdateOffice365PublicFolderGeneralPropertiesModel
    {
        public int PublicFolderId { get; set; }
    }

    /// <summary>A public folder's advanced properties (office365/public-folders/{id}/advanced-properties).</summary>
    public class Office365PublicFolderAdvancedPropertiesModel
    {
        public int PublicFolderId { get; set; }
    }

    public class Office365PublicFolderEmailAddressesModel
    {
    }

    /// <summary>An e-mail address of a public folder (office365/public-folders/{id}/email-addresses).</summary>
    public class Office365PublicFolderEmailAddressModel
    {
        public int PublicFolderId { get; set; }
    }

    public class Office365PublicFolderForwardingModel
    {
    }

    public class Office365PfUsersListModel
    {
    }

    /// <summary>A user's permission on a public folder (office365/public-folders/{id}/permissions).</summary>
    public class Office365PfUserModel
    {
        public int PublicFolderId { get; set; }
    }
}
