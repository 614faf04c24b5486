/*
 * Gives callers a typed proxy for the file-system agent. Every member passes its arguments to the
 * WCF channel that ClientBase builds for IIOService and returns the reply as it is, with no
 * checks, retries or conversions. The channel opens on first use. A failed call leaves the client
 * faulted, and it must then be aborted and a new one built.
 */
namespace BRARENEX.Provisioning.Endpoints.IOService {
    
    public class IOServiceClient : System.ServiceModel.ClientBase<IIOService>, IIOService {
        
        /// <summary>
        /// This is the only constructor, so callers must supply both the binding and the address in
        /// code, and the class reads no endpoint from configuration by name.
        /// </summary>
        public IOServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// The path goes out as given; what a null or empty path means is decided by the agent.
        /// </summary>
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
            
        /// <summary>
        /// Returns the agent's byte array directly. A reply over the binding's size quota raises a
        /// communication exception here rather than returning part of the file.
        /// </summary>
        public byte[] ReadFile(string path) {
            return base.Channel.ReadFile(path);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto WriteFile(string path, byte[] content) {
            return base.Channel.WriteFile(path, content);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateFolder(string path) {
            return base.Channel.CreateFolder(path);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RenameObject(string path, string newName) {
            return base.Channel.RenameObject(path, newName);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteObject(string path) {
            return base.Channel.DeleteObject(path);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CopyObjects(string[] paths, string targetFolder) {
            return base.Channel.CopyObjects(paths, targetFolder);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ZipObjects(string[] paths, string zipPath) {
            return base.Channel.ZipObjects(paths, zipPath);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UnzipFile(string zipPath) {
            return base.Channel.UnzipFile(zipPath);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetAccessRule(string path, string user, string permission, bool recursive) {
            return base.Channel.SetAccessRule(path, user, permission, recursive);
        }
        
        public bool HasAccess(string path, string user, string permission) {
            return base.Channel.HasAccess(path, user, permission);
        }
    }
}
