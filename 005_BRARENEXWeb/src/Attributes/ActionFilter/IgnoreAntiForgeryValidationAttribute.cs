using System;

namespace BRARENEX.Web.Attributes.ActionFilter
{
    /// <summary>
    /// Marks a POST action that ValidateAntiForgeryOnPostAttribute lets through without the token.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class IgnoreAntiForgeryValidationAttribute : Attribute
    {
    }
}
