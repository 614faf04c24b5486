using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class GatewayConfigVariable : BusinessBaseObject
    {
        public int Id { get; set; }
        public int GatewayId { get; set; }
        public string VariableName { get; set; }
        public string VariableDescription { get; set; }
        public bool IsFixed { get; set; }
        public bool IsPost { get; set; }
        public string HelpText { get; set; }
    }
}
