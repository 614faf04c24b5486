/*
 * Holds a user's contact details: its id, full name, primary email and primary mobile number.
 */
namespace BRARENEX.Workflow.Apis.Models.User
{
    /// <summary>The contact details of a user.</summary>
    public class UserProfileDto
    {
        public int UserId { get; set; }

        public string FullName { get; set; }

        public string EmailPrimary { get; set; }

        public string PrimaryMobile { get; set; }
    }
}
