using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A location policy of a customer (UserId) for the Skype servers of a location (LocationId).</summary>
    public class ServiceLocationPolicy : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public int LocationId { get; set; }
    }

    /// <summary>
    /// A customer's settings on a Skype server: whether it holds policies of the customer (null until
    /// known), and the customer's state of the server's role.
    /// </summary>
    public class CustomerSkypeServerSetting : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int ServerId { get; set; }
        public bool? HasPolicies { get; set; }
        public int ServerRoleId { get; set; }
        public int ProvisioningStatus { get; set; }
    }
}
