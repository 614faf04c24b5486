/*
 * Exposes a list of policy profile to user models through one property, on top of whatever the
 * base class supplies.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Model;
using BRARENEX.Web.Models.Shared;


namespace BRARENEX.Web.Models.Skype
{
    public class SkypePolicyProfile2UsersListModel : PaginationModel
    {
        /// <summary>
        /// Backing field for the property below; both accessors pass the reference through
        /// unchanged, so it stays null until a list is assigned.
        /// </summary>
        IList<SkypePolicyProfile2UsersModel> _linkedPolicyProfiles;
        public IList<SkypePolicyProfile2UsersModel> SkypePolicyProfile2Users
        {
            get 
            { 
                return _linkedPolicyProfiles; 
            }
            set 
            { 
                _linkedPolicyProfiles = value; 
            }
        }
    }
}
