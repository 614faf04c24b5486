using BRARENEX.Web.Common.Enums;

namespace BRARENEX.Web.ActionFilter
{
    /// <summary>The layout filter under the name the Skype server pages give it (ActionFilter.LayoutInjecter).</summary>
    public class LayoutInjecterAttribute : Attributes.ActionFilter.LayoutInjecterAttribute
    {
        public LayoutInjecterAttribute(Layouts isDetailModel) : base(isDetailModel)
        {
        }
    }
}
