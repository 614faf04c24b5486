namespace BRARENEX.Web.Services.Websites
{
    /// <summary>The folders of a website that hold database backups.</summary>
    public static class FileLocations
    {
        public const string DataBackup = "DataBackup";
        public const string RestoreTemp = "RestoreTemp";
    }

    /// <summary>What an uploaded file is for.</summary>
    public enum UploadTypes
    {
        Database
    }

    /// <summary>A website as the pages that show its databases read it.</summary>
    public class WebsitesModel
    {
        public int WebsiteId { get; set; }
        public string DomainName { get; set; }
        public string WebsitePath { get; set; }
    }

    /// <summary>Sizes as the database grids show them.</summary>
    public static class ViewCommonHelper
    {
        /// <summary>A size in MB; an allocation of 0 is unlimited.</summary>
        public static string GetspaceUsed(decimal size, string type, bool isAllocated = false)
        {
            return isAllocated && size == 0 ? "Unlimited" : size + " MB";
        }

        public static string GetSpaceByName(string value)
        {
            return string.IsNullOrEmpty(value) ? "-" : value;
        }
    }
}
