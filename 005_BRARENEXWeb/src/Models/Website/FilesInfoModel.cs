namespace BRARENEX.Web.Models.Website
{
    /// <summary>A file as the file lists show it: its icon image (FileTypeImageHelper's table).</summary>
    public class FilesInfoModel
    {
        public string Icon { get; set; }
    }
}
