/*
 * Describes one IP address tied to a server id, with a selection flag and a value string, as one
 * item of ServerIpsModel.
 */
namespace BRARENEX.Web.Models.ServerRoles
{
    public class ServerIpModel
    {
        #region Properties

        public int ServerId { get; set; }

        public string IpAddress { get; set; }

        public short GetFreeIps { get; set; }

        public bool IsSelected { get; set; }
        
        public string Value { get; set; }

        #endregion
    }
}
