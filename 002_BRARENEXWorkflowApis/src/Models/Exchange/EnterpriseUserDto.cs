using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Carries an enterprise user record along with the shared status fields inherited from
    /// StatusDto; every value defaults to zero or null when a caller omits it.
    /// </summary>
    public class EnterpriseUserDto: StatusDto
    {
        /// <summary>
		/// Gets or sets UserId
		/// </summary>
        public int UserId { get; set; }
        /// <summary>
		/// Gets or sets OrganizationId
		/// </summary>
        public int OrganizationId { get; set; }
        /// <summary>
		/// Gets or sets OwnerId
		/// </summary>
        public int OwnerId { get; set; }
        /// <summary>
		/// Gets or sets ServerRoleId
		/// </summary>
        public int ServerRoleId { get; set; }
        /// <summary>
		/// Gets or sets Type
		/// </summary>
        public string Type { get; set; }
        /// <summary>
		/// Gets or sets UserName
		/// </summary>
        public string UserName { get; set; }
        /// <summary>
		/// Gets or sets SubOu
		/// </summary>
        public string SubOu { get; set; }
    }
}
