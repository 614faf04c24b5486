using BRARENEX.Web.Common;

namespace BRARENEX.Web.Views.Shared
{
    /// <summary>The upload page: where files go and which types it takes.</summary>
    public class ClientUploadModel
    {
        public string RootFileStorePath { get; set; }

        public string FileTypes { get; set; }

        public string FileUploadPath { get; set; }

        public FileTransferDirection FileUploadDirection { get; set; }

        public string TargetBackUrl { get; set; }
    }
}
