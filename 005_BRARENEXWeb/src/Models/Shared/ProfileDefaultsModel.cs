/*
 * Carries one profile property with its default value, kept as a string, and three independent
 * flags for visibility, disabled state and requirement; it validates nothing.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Common.Extensions;
using BRARENEX.Common.Helpers;

namespace BRARENEX.Web.Models.Shared
{
    public class ProfileDefaultsModel
    {
        public int PropertyId { get; set; }

        public string PropertyName { get; set; }

        public string DefaultValue { get; set; }

        public bool IsVisible { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsRequired { get; set; }
    }
}
