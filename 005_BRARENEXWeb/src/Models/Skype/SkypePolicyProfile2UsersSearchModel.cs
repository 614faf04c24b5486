/*
 * Adds a profile id, user id and owner id to the inherited members; each defaults to zero.
 */
using System.Web;
using BRARENEX.Model;
using BRARENEX.Web.Models.Shared;


namespace BRARENEX.Web.Models.Skype
{
    public class SkypePolicyProfile2UsersSearchModel : PaginationModel
    {
        public int SkyepPolicyProfileId { get; set; }
        public int UserId { get; set; }
        public int OwnerId { get; set; }
       
    }
}
