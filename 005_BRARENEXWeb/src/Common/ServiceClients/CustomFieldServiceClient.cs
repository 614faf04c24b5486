using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.CustomField;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The custom fields of the users pages' search. The API keeps no custom fields (it has no
    /// route for them), so the list is empty.
    /// </summary>
    public class CustomFieldServiceClient : ServiceClientBase
    {
        public DataResponseModel<CustomFieldClientModel> BrowseCustomeFiledsWithClientClinet(PagedDataModel model)
        {
            return new DataResponseModel<CustomFieldClientModel>();
        }
    }
}
