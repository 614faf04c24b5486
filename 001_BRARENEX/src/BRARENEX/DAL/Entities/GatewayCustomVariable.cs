using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class GatewayCustomVariable : BusinessBaseObject
    {
        public int Id { get; set; }
        public int PaymentId { get; set; }
        public string PaymentGateway { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
