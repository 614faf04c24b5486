/*
 * Maps each contact action of the pages to one API route. Reads go through CallApi and writes
 * through CallOperation, and the trailing arguments fill the {0} placeholders of the routes. Only
 * the list read turns a null answer into an empty model. A single contact read can still come back
 * null.
 */
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Common;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The Active Directory contacts of the API's active-directory/contacts routes.</summary>
    public class ActiveDirectoryContactsServiceClient : ServiceClientBase
    {
        public ActiveDirectoryContactListModel GetAllActiveDirectoryContacts(ActiveDirectoryObjectSearchModel searchModel)
        {
            // Only the organization, search term and paging fields of the search model are sent. A
            // null answer gives an empty list model, so callers need no null check.
            return CallApi<ActiveDirectoryContactListModel>("GET active-directory/contacts",
                new { searchModel.OrganizationId, searchModel.SearchTerm, searchModel.PageNumber, searchModel.PageSize }) ?? new ActiveDirectoryContactListModel();
        }

        public APIOperationResult AddActiveDirectoryContact(ActiveDirectoryContactModel model)
        {
            return CallOperation("POST active-directory/contacts", model);
        }

        public ActiveDirectoryContactModel GetActiveDirectoryContact(int contactId)
        {
            return CallApi<ActiveDirectoryContactModel>("GET active-directory/contacts/{0}", null, contactId);
        }

        public APIOperationResult UpdateGeneralProfile(EditActiveDirectoryContactModel model)
        {
            // The route is the organization's general-profile route, not a contact route. The
            // contact id travels as a string named DdObjectGudId, and the organization id fills
            // {0} and also goes in the body.
            return CallOperation("PUT active-directory/organizations/{0}/objects/general-profile",
                new { DdObjectGudId = model.ContactId.ToString(), model.OrganizationId, model.DisplayName, model.EmailAddress }, model.OrganizationId);
        }

        /// <summary>The API deletes a contact on a DELETE of its general-profile route.</summary>
        public APIOperationResult DeleteActiveDirectoryContact(int contactId)
        {
            return CallOperation("DELETE active-directory/contacts/{0}/general-profile", null, contactId);
        }
    }
}
