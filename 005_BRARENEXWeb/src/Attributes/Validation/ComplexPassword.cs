/*
 * Remote validation attribute that adds no members, so it keeps RemoteAttribute's behaviour.
 */
using static BRARENEX.Web.Common.Localizer;

namespace BRARENEX.Web.Attributes.Validation
{
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    public class ComplexPassword : RemoteAttribute
    {

    }
}
