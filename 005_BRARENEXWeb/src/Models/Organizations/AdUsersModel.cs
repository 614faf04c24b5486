/*
 * Lists directory users under one OU path and organization; AdUsers holds full AdUserModel entries
 * beside the plain strings in Objects.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class AdUsersModel : TemplateModel
    {
        public IList<string> Objects { get; set; }
        public IList<AdUserModel> AdUsers { get; set; }
        public string ObjectType { get; set; }
        public string OuPath { get; set; }
        public int OrganizationId { get; set; }
    }
}
