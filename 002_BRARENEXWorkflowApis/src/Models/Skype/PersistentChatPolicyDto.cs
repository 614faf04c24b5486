using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>
    /// One persistent chat policy, carrying the shared status from StatusDto.
    /// </summary>
    public class PersistentChatPolicyDto : StatusDto
    {
        /// <summary>
        /// Defaults to 0 when absent. EnablePersistentChat below defaults to false, so an omitted
        /// value reads as disabled.
        /// </summary>
        public int SkypeServerRoleId { get; set; }
        public int ServerId { get; set; }
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the EnablePersistentChat.
        /// </summary>
        /// <value>The EnablePersistentChat.</value>
        public bool EnablePersistentChat { get; set; }
    }
}
