using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>The steps the Active Directory object actions share.</summary>
    public partial class ActiveDirectoryObjectController
    {
        /// <summary>
        /// Adds a user, contact or group (objectTypeName "User", "Mail Contact" or "Group") to the
        /// organization, in the OU the input names, else in the organization's container ou (made
        /// when missing). uniqueFieldName (UserPrincipalName or PrimarySmtpAddress) is required when
        /// requireUniqueField; the organization may hold each such name once.
        /// </summary>
        [NonAction]
        private HttpResponseMessage AddActiveDirectoryObject(int? organizationId, ActiveDirectoryObjectDto input, string ou, string ouName, string auditOperation,
            string objectTypeName, string uniqueFieldName, bool requireUniqueField)
        {
            if (input == null)
            {
                return CreateStatusResponse(HttpStatusCode.BadRequest, "The Active Directory object is required");
            }
            input.OrganizationId = organizationId ?? input.OrganizationId;
            input.ActiveDirectoryObjectType = (int)(objectTypeName == "User" ? ActiveDirectoryObjectType.User : objectTypeName == "Group" ? ActiveDirectoryObjectType.Group : ActiveDirectoryObjectType.Contact);
            var uniqueValue = uniqueFieldName == "UserPrincipalName" ? input.UPN : input.Email;
            if (requireUniqueField && string.IsNullOrWhiteSpace(uniqueValue))
            {
                return CreateStatusResponse(HttpStatusCode.BadRequest, uniqueFieldName + " is required");
            }
            if (string.IsNullOrWhiteSpace(input.SystemName))
            {
                input.SystemName = (uniqueValue ?? input.DisplayName ?? "").Split('@')[0];
            }
            if (!_userPermTransaction.ValidateOrganization(ApiUserId, input.OrganizationId) && !IsHost && OrganizationOwner(input.OrganizationId) != ApiUserId)
            {
                return ReplyForbidden();
            }
            input.OU = string.IsNullOrEmpty(input.OU) ? ou : input.OU;
            input.ApiUserId = ApiUserId;
            SetEntityNameForAudit(auditOperation, input.DisplayName);
            var added = _activeDirectoryTransaction.CreateActiveDirectoryObject(input, Guid.NewGuid().ToString(), 0);
            if (added.Success)
            {
                added.Message = objectTypeName + " " + input.DisplayName + " added to " + ouName;
            }
            return Request.CreateResponse(added.HttpStatus, added);
        }

        [NonAction]
        private static int OrganizationOwner(int organizationId) =>
            new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.Id == organizationId)?.OwnerId ?? 0;

        /// <summary>The objects of one type ("User", "Contact" or "Group") of the organization searched.</summary>
        [NonAction]
        private HttpResponseMessage GetAllActiveDirectoryObjects(ActiveDirectoryObjectSearchDto searchDto, string objectType)
        {
            searchDto = searchDto ?? new ActiveDirectoryObjectSearchDto();
            searchDto.ObjectType = (int)(ActiveDirectoryObjectType)Enum.Parse(typeof(ActiveDirectoryObjectType), objectType);
            return Request.CreateResponse(HttpStatusCode.OK, _activeDirectoryTransaction.GetAllActiveDirectoryObjects(searchDto));
        }

        [NonAction]
        private HttpResponseMessage DeleteADObject(int adObjectId)
        {
            DoesAdObjectExist(adObjectId.ToString(), "id");
            var status = _activeDirectoryTransaction.DeleteActiveDirectoryObject(adObjectId);
            return Request.CreateResponse(status.Success ? HttpStatusCode.OK : HttpStatusCode.BadRequest, status);
        }

        [NonAction]
        private ActiveDirectoryObjectDto GetAdObject(int adObjectId) => _activeDirectoryTransaction.GetActiveDirectoryObject(adObjectId);

        /// <summary>
        /// Answers 404 unless the object is known: kind "OU" an organization's or sub-OU's path,
        /// "userName" with a name a user of that name (in the OU value, when given), any other kind
        /// an object's id or distinguished name.
        /// </summary>
        [NonAction]
        private void DoesAdObjectExist(string value, string kind, string name = null)
        {
            var uow = new UnitOfWork();
            bool exists;
            if (kind == "OU")
            {
                exists = !string.IsNullOrEmpty(value) && (uow.Repository<Organization>().Any(x => x.OuPath == value)
                    || uow.Repository<ActiveDirectoryObject>().Any(x => x.OuPath == value));
            }
            else if (name != null)
            {
                exists = uow.Repository<ActiveDirectoryObject>().Where(x => x.SystemName == name || x.UPN == name).ToList()
                    .Any(x => string.IsNullOrEmpty(value) || (x.DistinguishedName ?? "").EndsWith(value, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                exists = !string.IsNullOrEmpty(value) && (int.TryParse(value, out var id)
                    ? uow.Repository<ActiveDirectoryObject>().Any(x => x.Id == id && !x.Removed)
                    : uow.Repository<ActiveDirectoryObject>().Any(x => x.DistinguishedName == value && !x.Removed));
            }
            if (!exists)
            {
                throw new HttpResponseException(CreateStatusResponse(HttpStatusCode.NotFound, "Active Directory " + (name ?? value) + " (" + kind + ") does not exist"));
            }
        }
    }
}
