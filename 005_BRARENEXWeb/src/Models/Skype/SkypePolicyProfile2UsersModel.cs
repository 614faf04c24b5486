/*
 * Carries one policy profile id, user id and owner id, plus a separate list of profile ids held as
 * strings.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypePolicyProfile2UsersModel : TemplateModel
    {
        public int SkypePolicyProfileId { get; set; }
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public List<string> SkypePolicyProfileIds { get; set; }

    }
}
