namespace BRARENEX.Provisioning.Endpoints.IOService {
    
    /// <summary>The file-system agent's service contract, rebuilt from IIOEndpoint: one operation per endpoint member.</summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IOService.IIOService")]
    public interface IIOService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/GetAllFilesAndFolders", ReplyAction="http://tempuri.org/IIOService/GetAllFilesAndFoldersResponse")]
        BRARENEX.Common.Provisioning.Dtos.IO.FileFoldersPDto GetAllFilesAndFolders(string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/GetAllSystemDrives", ReplyAction="http://tempuri.org/IIOService/GetAllSystemDrivesResponse")]
        BRARENEX.Common.Provisioning.Dtos.IO.FileFoldersPDto GetAllSystemDrives();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/CheckUncConnectivity", ReplyAction="http://tempuri.org/IIOService/CheckUncConnectivityResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckUncConnectivity(string uncPath, string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIOService/CheckFtpConnectivity", ReplyAction="http://tempuri.org/IIOService/CheckFtpConnectivityResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckFtpConnectivity(string ftpServer, string userName, string password);
    }
}
