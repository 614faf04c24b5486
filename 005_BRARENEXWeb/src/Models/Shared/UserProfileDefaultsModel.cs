/*
 * Has the same six properties as ProfileDefaultsModel in another order; neither type derives from
 * or converts to the other here.
 */
using System.Web;
using BRARENEX.Common.Extensions;

namespace BRARENEX.Web.Models.Shared
{
    public class UserProfileDefaultsModel
    {
        public int PropertyId { get; set; }
        public string PropertyName { get; set; }
        public string DefaultValue { get; set; }
        public bool IsRequired { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsVisible { get; set; }
    }
}
