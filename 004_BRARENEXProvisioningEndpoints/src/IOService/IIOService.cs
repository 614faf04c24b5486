/*
 * Defines the WCF contract for talking to the file-system agent: browsing folders and drives,
 * testing UNC and FTP reachability, reading and writing whole files, creating, renaming, deleting,
 * copying, zipping and unzipping objects, and setting or testing access rules. Each operation is a
 * synchronous request-reply with fixed action strings, and IOServiceClient forwards every call to
 * it unchanged. Most operations answer with a StatusPDto, while ReadFile and HasAccess return raw
 * values.
 */
namespace BRARENEX.Provisioning.Endpoints.IOService {
    
    /// <summary>The file-system agent's service contract, rebuilt from IIOEndpoint: one operation per endpoint member.</summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IOService.IIOService")]
    public interface IIOService {
        
        /// <summary>
        /// Each Action is the contract name plus the operation name under the default namespace,
        /// and each ReplyAction adds Response. Both must match the agent's exactly, or the agent
        /// cannot dispatch the message and the call faults.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/GetAllFilesAndFolders", ReplyAction="http://tempuri.org/IIOService/GetAllFilesAndFoldersResponse")]
        BRARENEX.Common.Provisioning.Dtos.IO.FileFoldersPDto GetAllFilesAndFolders(string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/GetAllSystemDrives", ReplyAction="http://tempuri.org/IIOService/GetAllSystemDrivesResponse")]
        BRARENEX.Common.Provisioning.Dtos.IO.FileFoldersPDto GetAllSystemDrives();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/CheckUncConnectivity", ReplyAction="http://tempuri.org/IIOService/CheckUncConnectivityResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckUncConnectivity(string uncPath, string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/CheckFtpConnectivity", ReplyAction="http://tempuri.org/IIOService/CheckFtpConnectivityResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckFtpConnectivity(string ftpServer, string userName, string password);
            
        /// <summary>
        /// The whole file comes back as one byte array in a single reply, so the binding's maximum
        /// received message size caps how large a file can be read. There is no offset or length
        /// for reading it in parts.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/ReadFile", ReplyAction="http://tempuri.org/IIOService/ReadFileResponse")]
        byte[] ReadFile(string path);
        
        /// <summary>
        /// WriteFile likewise sends the entire content in one request, so the same kind of size
        /// limit applies on the receiving side.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/WriteFile", ReplyAction="http://tempuri.org/IIOService/WriteFileResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto WriteFile(string path, byte[] content);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/CreateFolder", ReplyAction="http://tempuri.org/IIOService/CreateFolderResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateFolder(string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/RenameObject", ReplyAction="http://tempuri.org/IIOService/RenameObjectResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RenameObject(string path, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/DeleteObject", ReplyAction="http://tempuri.org/IIOService/DeleteObjectResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteObject(string path);
        
        /// <summary>
        /// CopyObjects and ZipObjects take several source paths and a single destination in one
        /// call, so one call yields a single StatusPDto for the whole batch.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/CopyObjects", ReplyAction="http://tempuri.org/IIOService/CopyObjectsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CopyObjects(string[] paths, string targetFolder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/ZipObjects", ReplyAction="http://tempuri.org/IIOService/ZipObjectsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ZipObjects(string[] paths, string zipPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/UnzipFile", ReplyAction="http://tempuri.org/IIOService/UnzipFileResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UnzipFile(string zipPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/SetAccessRule", ReplyAction="http://tempuri.org/IIOService/SetAccessRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetAccessRule(string path, string user, string permission, bool recursive);
        
        /// <summary>
        /// Unlike the other operations except ReadFile, this one answers with a bare bool, so the
        /// reply has no room for a status message.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/HasAccess", ReplyAction="http://tempuri.org/IIOService/HasAccessResponse")]
        bool HasAccess(string path, string user, string permission);
    }
}
