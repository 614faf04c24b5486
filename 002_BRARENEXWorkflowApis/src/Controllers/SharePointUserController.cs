using BRARENEX.Common.FileTransfer;
using System.Net;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Collections.Generic;
using BRARENEX.Common.Logging;
using System.Web.Http.Description;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// SharePoint User Controller
    /// </summary>
    [RoutePrefix("sharepoint")]
    [ValidateRights]
    public class SharePointUserController : BaseController
    {
        #region Fields
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly ISharePointUserTransaction _sharePointUserTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly ISharePointSiteTransaction _sharePointSiteTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="sharePointUserTransaction"></param>
        /// <param name="userPermTransaction"></param>
        /// <param name="organizationTransaction"></param>
        /// <param name="sharePointSiteTransaction"></param>
        /// <param name="serverResourceTransaction"></param>
        /// <param name="serversTransaction"></param>
        public SharePointUserController(ISharePointUserTransaction sharePointUserTransaction,
            IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction organizationTransaction,
            ISharePointSiteTransaction sharePointSiteTransaction, IServerResourcesReportTransaction serverResourceTransaction,
            IServersTransaction serversTransaction)
        {
            this._userPermissionsTransaction = userPermTransaction;
            this._sharePointUserTransaction = sharePointUserTransaction;
            this._organizationTransaction = organizationTransaction;
            this._sharePointSiteTransaction = sharePointSiteTransaction;
            this._serverResourceTransaction = serverResourceTransaction;
            this._serversTransaction = serversTransaction;
        }
        #endregion

        #region Post
        /// <summary>
        /// Add a new SharePoint User and set permissions for this user's site
        /// </summary>
        [ValidateModel]
        [Route("sites/{siteId:int:min(1)}/users")]
        [Audit("SharePointUser", "AddSharePointUser", "siteId", "input.DisplayName")]
        [HttpPost]
        public HttpResponseMessage AddSharePointUser(int siteId, SharePointUserDto input)
        {
            return this.Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                // Check rights
                if ((this.CurentUser.OrganizationId == null && !this.CheckPermission(Actions.SharePoint.SiteManageUser))
                    || (this.CurentUser.OrganizationId != null && !this.CheckPermission(Actions.Organization.OrgSiteManageUser)))
                {
                    return Request.CreateResponse(HttpStatusCode.Forbidden,
                        new { Message = Settings.Static.GorSadece0x28BilgileriniGüncelleyebilirs0x29 });
                }
                var site = this._sharePointSiteTransaction.GetSharePointSite(siteId);
                if (site == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });

                }
                Request.Properties["AuditOrgId"] = site.OrganizationId;
                Request.Properties["AuditOrgName"] = site.OrganizationName;
                // Check whether the site is not deleted.
                if (this.CurentUser.OrganizationId != null && site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Deleted)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SilinenSitelereErişiminizYok });
                }
                // Check whether the site is assigned to this user's organization
                if (this.CurentUser.OrganizationId != null && !site.AssignedOrgs.Any(o => o.OrgId == this.CurentUser.OrganizationId && o.SiteId == siteId))
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });
                }

                if (site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Active && site.IsActiveBillingRecordExists == false)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.AktiveEdilebilmesiİçinSitenizinAktifBillingKaydıOlmalıdır });
                }
                else if (site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Deleted)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.BuSitenizSilinmiş });
                }

                AbstractResult result = this._sharePointUserTransaction.CreateSharePointSiteUser(input, siteId, siteIsDeleted: false,
                     isPmcUser: this.CurentUser.OrganizationId == null, currentApiUserId: this.CurentUser.ApiUserId);

                switch (result.ResponseStatus)
                {
                    case ResponseStatus.Success:
                        return Request.CreateResponse(HttpStatusCode.Created,
                            new { result.Message, SharePointUserId = ((Dictionary<string, object>)result.Output)["SharePointUserId"] });
                    case ResponseStatus.Error:
                    default:
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new { result.Message });
                }
            });
        }
        #endregion

        #region Get
        /// <summary>
        /// Get details of a SharePoint User
        /// </summary>
        [Route("sites/{siteId:int:min(1)}/users/{sharePointUserId:int:min(1)}", Name = "GetSharePointUserDetails")]
        [HttpGet]
        public HttpResponseMessage GetSharePointUserDetails(int sharePointUserId, int siteId = 0)
        {
            return this.Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                // Check rights
                if ((this.CurentUser.OrganizationId == null && !this.CheckPermission(Actions.SharePoint.SiteManageUser))
                    || (this.CurentUser.OrganizationId != null && !this.CheckPermission(Actions.Organization.OrgSiteManageUser)))
                {
                    return Request.CreateResponse(HttpStatusCode.Forbidden,
                        new { Message = Settings.Static.GüncellemeİzniniziBulunmamaktadır });
                }

                var site = this._sharePointSiteTransaction.GetSharePointSite(siteId);
                if (site == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });
                }
                Request.Properties["AuditOrgId"] = site.OrganizationId;
                Request.Properties["AuditOrgName"] = site.OrganizationName;
                // Check whether the site is not deleted.
                if (this.CurentUser.OrganizationId != null && site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Deleted)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SilinenSitelereErişiminizYok });
                }
                // Check whether the site is assigned to this user's organization
                if (this.CurentUser.OrganizationId != null && !site.AssignedOrgs.Any(o => o.OrgId == this.CurentUser.OrganizationId && o.SiteId == siteId))
                {
                    return this.Request.CreateResponse<SharePointSiteDto>(HttpStatusCode.BadRequest, new SharePointSiteDto { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.YetkisizErişim });
                }
                if (site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Active && site.IsActiveBillingRecordExists == false)
                {
                    return this.Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizAktifBillingRecordiBulunmamaktadir });
                }

                // Check whether the user belongs to this site
                if (this.CurentUser.OrganizationId != null)
                {
                    var siteUser = this._sharePointUserTransaction.CloneSharePointSiteUser(sharePointUserId);
                    if (siteUser == null || siteUser.SharePointSiteId != siteId)
                    {
                        return Request.CreateResponse(HttpStatusCode.NotFound,
                            new { Message = Settings.Static._10101_IdsineSahipSharePointKullanıcıBulunmamaktadır });
                    }
                }

                var sharePointuser = this._sharePointUserTransaction.GetSharePointSiteUserDetails(sharePointUserId, takeAdmins: false, validateSite: true);
                if (sharePointuser == null)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound,
                        new { Message = Settings.Static._10101_IdsineSahipSharePointKullanıcıBulunmamaktadır });
                }

                return Request.CreateResponse(HttpStatusCode.OK, sharePointuser);

            });
        }
        #endregion

        #region Get
        /// <summary>
        /// Get a list of SharePoint users for a site
        /// </summary>
        /// <returns>List of SharePoint users</returns>
        /// <!-- OrganizationId is obtained from User's token -->
        [Route("sites/{siteId:int:min(1)}/users")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetSharePointUsers(int siteId, [FromUri] SharePointUserSearchDto searchDto)
        {
            return Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                // Check rights
                if ((CurentUser.OrganizationId == null && !CheckPermission(Actions.SharePoint.SiteReadUser))
                    || (CurentUser.OrganizationId != null && !CheckPermission(Actions.Organization.OrgSiteReadUser)))
                {
                    return Request.CreateResponse(HttpStatusCode.Forbidden, new { Message = Settings.Static.BuİşleminYapılmasıİçinYetkinizBulunmamaktadır });
                }
                var site = _sharePointSiteTransaction.GetSharePointSite(siteId);
                if (site == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });
                }
                Request.Properties["AuditOrgId"] = site.OrganizationId;
                Request.Properties["AuditOrgName"] = site.OrganizationName;

                if (this.CurentUser.OrganizationId != null && !site.AssignedOrgs.Any(o => o.OrgId == this.CurentUser.OrganizationId && o.SiteId == siteId))
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });
                }
                // Check whether the site is not deleted.
                if (site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Deleted)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = "Silinen sitelere erişiminiz yok" });
                }

                var sharePointUsers = this._sharePointUserTransaction.GetSharePointSiteUsers(siteId, searchDto.IsSiteActive,
                    searchDto.SortType, searchDto.SortOrder, searchDto.ShowAllAliasUsers, searchDto.ShowOnlyAliasUsers);

                return Request.CreateResponse(HttpStatusCode.OK, sharePointUsers);
            });
        }
        #endregion

        #region Delete
        /// <summary>
        /// Delete a SharePoint User and his user profiles and permissions related to his user
        /// </summary>
        /// <param name="siteId">ID of a site</param>
        /// <param name="userId">ID of Db user table</param>
        /// <!-- OrganizationId is obtained from User's token -->
        [Audit("SharePointUser", "DeleteSharePointSiteUser", "siteId", "")]
        [HttpDelete]
        [Route("sites/{siteId:int:min(1)}/users/{userId:int:min(1)}", Name = "DeleteSharePointSiteUser")]
        public HttpResponseMessage DeleteSharePointSiteUser(int siteId, int userId)
        {
            return Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                Models.Audit.AuditModel auditModel=new Models.Audit.AuditModel();
                // Check rights
                if ((CurentUser.OrganizationId == null && !CheckPermission(Actions.SharePoint.SiteManageUser))
                    || (CurentUser.OrganizationId != null && !CheckPermission(Actions.Organization.OrgSiteManageUser)))
                {
                    return Request.CreateResponse(HttpStatusCode.Forbidden,
                        new { Message = Settings.Static.GorSadece0x28BilgileriniGüncelleyebilirs0x29 });
                }

                //In deleted sites user cannot be deleted
                var user = this._sharePointUserTransaction.CloneSharePointSiteUser(userId);
                if (user == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.BuKullaniciBulunamadi });
                }

                var site = _sharePointSiteTransaction.GetSharePointSiteEssentialInfo(user.SharePointSiteId);
                if (site == null)
                {
                    auditModel.LogId = (int)AuditLogType.SharePointUser.DeletedSharePointUserFailSiteNotFound;
                    auditModel.UserProperties.Add("User Email: ", user.Email);
                    auditModel.UserProperties.Add("User Role: ", ((SharePointUsersRoleType)user.SharePointUserRoleTypeId).ToString());
                    auditModel.ServerProperties.Add("Failed Reason: ", "Site not found");
                    Request.Properties["AuditModel"] = auditModel;
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });
                }
                Request.Properties["AuditOrgId"] = site.OrganizationId;
                Request.Properties["AuditOrgName"] = site.OrganizationName;
                if (this.CurentUser.OrganizationId != null && site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Deleted)
                {
                    auditModel.LogId = (int)AuditLogType.SharePointUser.DeletedSharePointUserFail;
                    auditModel.UserProperties.Add("User Email: ", user.Email);
                    auditModel.UserProperties.Add("User Role: ", ((SharePointUsersRoleType)user.SharePointUserRoleTypeId).ToString());
                    auditModel.ServerProperties.Add("Failed Reason: ", "User not found");
                    Request.Properties["AuditModel"] = auditModel;
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SilinenSitelereErişiminizYok });
                }

                if (this.CurentUser.OrganizationId != null && !site.AssignedOrgs.Any(o => o.OrgId == this.CurentUser.OrganizationId && o.SiteId == site.SiteId))
                {
                    {
                        auditModel.LogId = (int)AuditLogType.SharePointUser.DeletedSharePointUserFailUserNotFound;
                        auditModel.UserProperties.Add("User Email: ", user.Email);
                        auditModel.UserProperties.Add("User Role: ", ((SharePointUsersRoleType)user.SharePointUserRoleTypeId).ToString());
                        auditModel.ServerProperties.Add("Failed Reason: ", "Site not found");
                        Request.Properties["AuditModel"] = auditModel;
                    }
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });
                }
#if !DEBUG
                if (site.SharePointSiteStatusTypeId == (int)Common.Provisioning.Model.SharePointSiteStatusTypes.Active)
                {
                    auditModel.LogId = (int)AuditLogType.SharePointUser.DeletedSharePointUserFail;
                    auditModel.UserProperties.Add("User Email: ", user.Email);
                    auditModel.UserProperties.Add("User Role: ", ((SharePointUsersRoleType)user.SharePointUserRoleTypeId).ToString());
                    auditModel.ServerProperties.Add("Failed Reason: ", "Active site cannot be delete");
                    Request.Properties["AuditModel"] = auditModel;
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = Settings.Static.Aktif45datSitenin0xC356OnayAlınmadan0xC3254AtılamazLütfenSitePolicyÖzellneBakınız });
                }
#endif
                var result = this._sharePointUserTransaction.DeleteSharePointSiteUser(userId);
                switch (result)
                {
                    case ResponseStatus.Success:{
                        auditModel.LogId = (int)AuditLogType.SharePointUser.DeletedSharePointUserSuccess;
                        auditModel.UserProperties.Add("User Email: ", user.Email);
                        auditModel.UserProperties.Add("User Role: ", ((SharePointUsersRoleType)user.SharePointUserRoleTypeId).ToString());
                        Request.Properties["AuditModel"] = auditModel;
                        return Request.CreateResponse(HttpStatusCode.OK, new
                        {
                            Message = Settings.Static.KullanıcıSharePointUserIDli0x27
                                + userId + Settings.Static._0x27sibaşarıylasilindi
                        });
                        }
                    case ResponseStatus.Error:
                    default:{
                        auditModel.LogId = (int)AuditLogType.SharePointUser.DeletedSharePointUserFail;
                        auditModel.UserProperties.Add("User Email: ", user.Email);
                        auditModel.UserProperties.Add("User Role: ", ((SharePointUsersRoleType)user.SharePointUserRoleTypeId).ToString());
                        Request.Properties["AuditModel"] = auditModel;
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new
                        {
                            Message = Settings.Static._0x27SharePointUserIDli45datKullanıcıSilinemedi
                        });
                        }
                }
            });
        }
        #endregion

        #region Get
        /// <summary>
        /// Get roles for a SharePoint User and site
        /// </summary>
        [Route("sites/{siteId:int:min(1)}/users/{userId:int:min(1)}/roles", Name = "GetSharePointUserRoles")]
        [HttpGet]
        public HttpResponseMessage GetSharePointUserRoles(int siteId, int userId)
        {
            return Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                SharePointSiteDto siteDto;
                var sharePointUserRoleList = this._sharePointUserTransaction.GetSharePointUserRoles(siteId: siteId, userId: userId,
                    organizationId: this.CurentUser.OrganizationId, accountTypeId: this.CurentUser.AccountTypeId,
                    currentApiUserId: this.CurentUser.ApiUserId, site: out siteDto);

				if(siteDto != null)
				{
                    Request.Properties["AuditOrgId"] = siteDto.OrganizationId;
                    Request.Properties["AuditOrgName"] = siteDto.OrganizationName;
                }

                switch (sharePointUserRoleList.Message)
                {
                    case "Owner":
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new { Message = Settings.Static._10102_SahipTegeriGuncellenemez });
                    case "Forbidden":
                        return Request.CreateResponse(HttpStatusCode.Forbidden, new { Message = BRARENEX.Common.Provisioning.Constants.Settings.Static.SitenizGeçerliDeğil });
                    case "Success":
                    default:
                        return Request.CreateResponse(HttpStatusCode.OK, sharePointUserRoleList);
                }
            });
        }
        #endregion

        #region Post
        /// <summary>
        /// Update roles for SharePoint User
        /// </summary>
        [Audit("SharePointUser", "UpdateSharePointUserRoles", "siteId", "")]
        [HttpPost]
        [Route("sites/{siteId:int:min(1)}/users/{userId:int:min(1)}/roles", Name = "UpdateSharePointUserRoles")]
        public HttpResponseMessage UpdateSharePointUserRoles(int siteId, int userId, SharePointRoleListDto roleList)
        {
            return Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                SharePointSiteDto site;
                var result = this._sharePointUserTransaction.UpdateSharePointUserRoles(siteId, userId, roleList,
                    isPmcUser: this.CurentUser.OrganizationId == null,
                    currentApiUserId: CurentUser.ApiUserId, site: out site);
                if (site != null)
                {
                    Request.Properties["AuditOrgId"] = site.OrganizationId;
                    Request.Properties["AuditOrgName"] = site.OrganizationName;
                }

                switch (result.ResponseStatus)
                {
                    case ResponseStatus.Success:
                        this._sharePointUserTransaction.UpdateSharePointUserRolesAsDeleted(userId,
                            isPmcUser: this.CurentUser.OrganizationId == null,
							currentApiUserId: CurentUser.ApiUserId,
                            site: out site);
                        return Request.CreateResponse(HttpStatusCode.OK, new { result.Message });
                    case ResponseStatus.Error:
                    default:
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new { result.Message });
                }
            });
        }
        #endregion

        #region change sharepoint user password
        [Route("sites/{siteId:int:min(1)}/users/{userId:int:min(1)}/change-password", Name = "ChangeSharePointUserPassword")]
        [Audit("SharePointUser", "ChangeSharePointUserPassword", "siteId", "")]
        [HttpPut]
        public HttpResponseMessage ChangeSharePointUserPassword(int siteId, int userId, SharePointUserChangePasswordDto passwordDto)
        {
            return Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                SharePointSiteDto site;
                var result = this._sharePointUserTransaction.ChangeSharePointUserPassword(siteId, userId, passwordDto.NewPassword, passwordDto.NewPasswordAgain,
                    isPmcUser: this.CurentUser.OrganizationId == null,
                    currentApiUserId: CurentUser.ApiUserId, site: out site);
                if(site != null)
				{
                    Request.Properties["AuditOrgId"] = site.OrganizationId;
                    Request.Properties["AuditOrgName"] = site.OrganizationName;
                }
                switch (result.ResponseStatus)
                {
                    case ResponseStatus.Success:
                        return Request.CreateResponse(HttpStatusCode.OK, new { result.Message });
                    case ResponseStatus.Error:
                    default:
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new { result.Message });
                }
            });
        }
        #endregion

        #region edit SharePoint User general profile
        /// <summary>
        /// Update SharePoint User general profile
        /// </summary>
        [HttpPut]
        [Audit("SharePointUser", "UpdateSharePointUserProperties", "siteId", "")]
        [Route("sites/{siteId:int:min(1)}/users/{userId:int:min(1)}/general-profile", Name = "UpdateSharePointUserProperties")]
        public HttpResponseMessage UpdateSharePointUserProperties(int siteId, int userId, SharePointGeneralProfileDto userProfileDto)
        {
            return this.Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                SharePointSiteDto site;
                var result = this._sharePointUserTransaction.UpdateSharePointUserProperties(siteId, userId, userProfileDto,
                    isPmcUser: this.CurentUser.OrganizationId == null,
                    currentApiUserId: CurentUser.ApiUserId, site: out site);
                if (site != null)
                {
                    Request.Properties["AuditOrgId"] = site.OrganizationId;
                    Request.Properties["AuditOrgName"] = site.OrganizationName;
                }

                switch (result.ResponseStatus)
                {
                    case ResponseStatus.Success:
                        return Request.CreateResponse(HttpStatusCode.OK, new { result.Message });
                    case ResponseStatus.Error:
                    default:
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new { result.Message });
                }
            });
        }
        #endregion

        #region edit SharePoint User general profile
        /// <summary>
        /// Get SharePoint User general profile
        /// </summary>
        [HttpGet]
        [Route("sites/{siteId:int:min(1)}/users/{userId:int:min(1)}/general-profile", Name = "GetSharePointUserProperties")]
        public HttpResponseMessage GetSharePointUserProperties(int siteId, int userId)
        {
            return Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                return Request.CreateResponse(HttpStatusCode.OK);
            });
        }
        #endregion

        #region Get SharePoint users exists -> Existing SharePoint Users
        [Route("sites/{siteId:int:min(1)}/users/existing", Name = "GetExistingSharePointUsers")]
        [HttpGet]
        public HttpResponseMessage GetExistingSharePointUsers(int siteId)
        {
            return Execute(null, HttpStatusCode.BadRequest, Request, () =>
            {
                SharePointSiteDto site;
                var users = this._sharePointUserTransaction.GetExistingSharePointUsers(siteId,
                    organizationId: this.CurentUser.OrganizationId, currentApiUserId: this.CurentUser.ApiUserId,
                    site: out site);

                if(site != null)
				{
                    Request.Properties["AuditOrgId"] = site.OrganizationId;
                    Request.Properties["AuditOrgName"] = site.OrganizationName;
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, users);
            });
        }
        #endregion
    }
}
