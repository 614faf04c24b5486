using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ViolatedResources : BusinessBaseObject
    {
        public int Id { get; set; }
        /// <summary>A customer past a limit of its plan: the resource, what it used and what the plan allows, when found; the mail sent and the user disabled for it.</summary>
        public int UserId { get; set; }
        public string ResourceName { get; set; }
        public double Usage { get; set; }
        public double Limit { get; set; }
        public System.DateTime Date { get; set; }
        public bool IsEmailSent { get; set; }
        public System.DateTime? DisabledDate { get; set; }
    }
}
