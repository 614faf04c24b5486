using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>A Skype user (the API's Skype user).</summary>
    public class SkypeUserModel : TemplateModel
    {
    }
}
