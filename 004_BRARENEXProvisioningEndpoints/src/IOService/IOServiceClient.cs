namespace BRARENEX.Provisioning.Endpoints.IOService {
    
    public class IOServiceClient : System.ServiceModel.ClientBase<IIOService>, IIOService {
        
        public IOServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.IO.FileFoldersPDto GetAllFilesAndFolders(string path) {
            return base.Channel.GetAllFilesAndFolders(path);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.IO.FileFoldersPDto GetAllSystemDrives() {
            return base.Channel.GetAllSystemDrives();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckUncConnectivity(string uncPath, string userName, string password) {
            return base.Channel.CheckUncConnectivity(uncPath, userName, password);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckFtpConnectivity(string ftpServer, string userName, string password) {
            return base.Channel.CheckFtpConnectivity(ftpServer, userName, password);
        }
    }
}
