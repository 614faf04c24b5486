using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Audit;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants.Enums.Skype;

namespace BRARENEX.Workflow.Apis.Controllers
{
    using Constants = BRARENEX.Common.Constants.Constants;
    [ValidateRights]
    [RoutePrefix("skype/users")]
    public class SkypeUserController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ISkypeSipDomainTransaction _skypeSipDomainTransaction;
        private readonly IOrganizationTransaction _orgTransaction;
        private readonly ISkypeUserTransaction _skypeUserTransaction;
        private readonly ISkypeServerTransaction _skypeServerTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;
        private readonly ILineUriTransaction _lineUriTransaction;
        private readonly ISkypePolicyProfileTransaction _skypePolicyProfileTransaction;
        private readonly ISkypePolicyProfiles2UserTransaction _policyProfiles2UserTransaction;

        public SkypeUserController(ISkypeSipDomainTransaction skypeSipDomainTransaction,
            IServersTransaction serversTransaction,
            IServerResourcesReportTransaction serverResourceTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IOrganizationTransaction orgTransaction,
            ISkypeUserTransaction skypeUserTransaction,
            ISkypeServerTransaction skypeServerTransaction,
            ILineUriTransaction lineUriTransaction,
            ISkypePolicyProfileTransaction skypePolicyProfileTransaction,
            ISkypePolicyProfiles2UserTransaction policyProfiles2UserTransaction)
        {
            _serversTransaction = serversTransaction;
            _userPermTransaction = userPermTransaction;
            _skypeSipDomainTransaction = skypeSipDomainTransaction;
            _orgTransaction = orgTransaction;
            _skypeUserTransaction = skypeUserTransaction;
            _serverResourceTransaction = serverResourceTransaction;
            _skypeServerTransaction = skypeServerTransaction;
            _lineUriTransaction = lineUriTransaction;
            _skypePolicyProfileTransaction = skypePolicyProfileTransaction;
            _policyProfiles2UserTransaction = policyProfiles2UserTransaction;
        }

        [Audit("SkypeUser", "AddSkypeUser", "", "")]
        [Route("")]
        [HttpPost]
        [ValidateModel]
        public HttpResponseMessage AddSkypeUser(SkypeUserDto input)
        {
            //Check input
            if (input.AdUserId != null)
            {
                var adUser = _skypeUserTransaction.GetAdUserDetails(input.AdUserId.Value);
                if (adUser == null)
                {
                    return SendBadRequestResponse("Invalid AdUserId");
                }
            }

            var sip = _skypeSipDomainTransaction.GetSipDomain(input.SipDomainId);

            //Check sip
            //Check whether the corresponding sip is available
            if (sip == null)
            {
                return SendBadRequestResponse("Invalid Sip Domain Id");
            }

            //Check rights
            CheckUserOrganizationAccessWithOrgId(sip.OrganizationId);

            //Check whether the entered sipaddress is in the defined range
            if (sip.SipAddress.ToLower() != input.SipDomain.ToLower())
            {
                return SendBadRequestResponse("Invalid SipDomain selected");
            }

            //Check pool
            //Check pool is available
            var pool = GetPoolFromSipAddress(input.SipAddress);
            if (pool == null) return SendBadRequestResponse("No pool is available for selected sip");

            //Check whether you have rights to perform the action
            //Check is org level user
            if (RtUser.OrganizationId == null) return SendUnAuthorizedResponse();
            //Check for orgidsList
            if (RtUser.OrganizationIdsList.All(org => org.OrganizationId != sip.OrganizationId))
            {
                return SendUnAuthorizedResponse();
            }
            //check whether the pool is available at given org
            var orgPool = _skypeSipDomainTransaction.GetServerRegistrarPool(pool.OrganizationId);
            if (orgPool.Any(pools => pools.ServerPoolId == pool.PoolId) == false) return SendBadRequestResponse("Invalid pool");

            //Get locationid from location
            var location = _orgTransaction.Getlocation(input.LocationReference.Id);
            if (location == null) return SendBadRequestResponse("Invalid locationId");

            //Call transaction
            var user = _skypeUserTransaction.AddSkypeUser(input, pool.PoolId, sip);

            //Redirect
            return SendCreatedResponse(new { user.Id }, "SkypeUser added successfully");
        }



        [ValidateModel]
        [Route("")]
        [HttpGet]
        public HttpResponseMessage ListSkypeUsers([FromUri] SkypeUserSearchDto searchDetails)
        {
            searchDetails = searchDetails ?? new SkypeUserSearchDto();
            searchDetails.Organization = new ReferencePointDto()
            {
                Id = (RtUser.OrganizationId != null) ? RtUser.OrganizationId.Value : searchDetails.Organization.Id
            };
            var output = _skypeUserTransaction.ListSkypeUsers(searchDetails);
            if (output.Status.StatusCode == ServiceResponseStatusCodes.NoRecords)
                return SendNotFoundResponse(output.Status.Messages);
            return SendOkResponse(output);
        }


        [Route("{skypeUserId:int:min(1)}", Name = "GetSkypeUserDetails")]
        [HttpGet]
        public HttpResponseMessage GetSkypeUserDetails(int skypeUserId)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(skypeUserId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            return SendOkResponse(output);
        }



        ///  <summary>
        ///  Delete Skype User
        ///  </summary>
        ///  <remarks>
        /// ### This service is used for cancel Lync pending orders.This service is used to Cancel Skype pending orders, before Provisioning is Done. <br />
        ///  Cancel Skype Service is used to cancel pending orders. This can be invoked before provisioning is done,
        ///   the status of the Order should be  **In process** or **Internally Failed** on onlyAlsaLin.web application. <br />
        ///  The database status of the order in Database should be 2(In process)
        ///   
        ///  Organization Admin can cancel the pending orders of his organization, and AlsaLin Admin can cancel order of all organizations.
        /// </remarks>
        /// <response code="500">
        ///  **Internal Server Error** <br />
        /// **Error code:** contact system administrator <br />
        /// **Error Message:** Internal Server Error
        /// </response>
        ///
        ///  <response code="400">
        /// **Bad Request** <br />
        ///  Error Code: 601 <br />
        ///  Error Message: A valid Order Id is required  <br />
        /// <strong>Please see RMs<a href='{&quot;api/attachment&quot;}'> </a>for more Error Types</strong> 
        /// </response>
        ///  <response code="204">OrderID Cancelled Successfully</response>

        [Audit("SkypeUser", "DeleteSkypeUser", "skypeUserId", "")]
        [Route("{skypeUserId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteSkypeUser(int skypeUserId)
        {
            var skypeUser = _skypeUserTransaction.GetSkypeUserDetails(skypeUserId);
            if (skypeUser == null) return SendNotFoundResponse();

            var sip = _skypeSipDomainTransaction.GetSipDomain(skypeUser.SipDomainId);
            if (RtUser.OrganizationId != null)
            {
                if (!CheckUserOrganizationAccessWithOrgId(sip.OrganizationId))
                    return SendUnAuthorizedResponse();
            }
            var result = _skypeUserTransaction.UpdateSkypeUserState(skypeUserId, 7);
            return SendNoContentResponse();
        }



        [Audit("SkypeUser", "ChangeSkypeUserPassword", "", "")]
        [Route("{userId:int:min(1)}/change-password", Name = "ChangeSkypeUserPassword")]
        [HttpPut]
        public HttpResponseMessage ChangeSkypeUserPassword(int userId, SkypeUserChangePasswordDto passwordDto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            if (passwordDto.IsAutoGenerated == false)
            {
                if (string.IsNullOrEmpty(passwordDto.Password)) return SendBadRequestResponse("Password field is required");
                if (!passwordDto.Password.Equals(passwordDto.ConfirmPassword, StringComparison.Ordinal))
                {
                    return SendBadRequestResponse("pwd and confirmpwd doesn't match");
                }
            }

            var result = _skypeUserTransaction.ChangeSkypeUserPassword(userId, passwordDto);
            return SendNoContentResponse("password updated successfully");
        }



        [Audit("SkypeUser", "UpdateSkypeUserProperties", "", "")]
        [Route("{userId:int:min(1)}/general-profile", Name = "UpdateSkypeUserProperties")]
        [HttpPut]
        public HttpResponseMessage UpdateSkypeUserProperties(int userId, SkypeUserGeneralProfileDto userProfileDto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }

            var result = _skypeUserTransaction.UpdateSkypeUserProperties(userId, userProfileDto);
            return SendNoContentResponse();
        }



        [Route("{userId:int:min(1)}/general-profile", Name = "GetSkypeUserProperties")]
        [HttpGet]
        public HttpResponseMessage GetSkypeUserProperties(int userId)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            return SendOkResponse(output.GeneralProfileDetails);
        }



        [Route("{userId:int:min(1)}/advanced-properties", Name = "GetSkypeUserAdvancedSettings")]
        [HttpGet]
        public HttpResponseMessage GetSkypeUserAdvancedSettings(int userId)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            return SendOkResponse(output.AdvancedProperties);
        }


        ///  <summary>
        ///  Telephony Settings
        ///  </summary>
        ///  <remarks>
        /// ### This service is used to Update Skype User Telephony Settings. <br />
        /// </remarks>
        ///  <response code="401">
        /// **Unauthorized**
        /// </response>
        ///  <response code="204">The telephony settings are successfully updated.</response>
        [Route("{userId:int:min(1)}/telephony-settings", Name = "UpdateSkypeUserTelephonySettings")]
        [Audit("SkypeUser", "UpdateSkypeUserTelephonySettings", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateSkypeUserTelephonySettings(int userId, SkypeUserTelephonySettingsDto userTelephonySettingsDto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }

            if (output.AdvancedProperties != null)
            {
                if (output.AdvancedProperties.VoiceType == SkypeVoiceType.RoutePolicy)
                {
                    if (userTelephonySettingsDto.LineUriDetails == null) return SendBadRequestResponse("Line Uri is required");
                    if (userTelephonySettingsDto.VoicePolicyDetails != null) return SendBadRequestResponse("Voice policy not accepted");
                    var result = ValidateLineUriInput(output.AdvancedProperties.SkypeUserId, output.SipDomainId, userTelephonySettingsDto.LineUriDetails);
                    if (result != null) return result;
                }
                else if (output.AdvancedProperties.VoiceType == SkypeVoiceType.VoicePolicy)
                {
                    if (userTelephonySettingsDto.VoicePolicyDetails == null) return SendBadRequestResponse("Voice policy is required");
                    if (userTelephonySettingsDto.LineUriDetails != null) return SendBadRequestResponse("Lineuri not accepted");
                }
            }

            _skypeUserTransaction.UpdateSkypeUserTelephonySettings(userId, userTelephonySettingsDto);
            return SendNoContentResponse();
        }


        [Route("{userId:int:min(1)}/advanced-properties", Name = "UpdateSkypeUserAdvancedProperties")]
        [Audit("SkypeUser", "UpdateSkypeUserAdvancedProperties", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateSkypeUserAdvancedProperties(int userId, SkypeUserAdvancedPropertiesDto userPropDto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            if (userPropDto.VoiceType == SkypeVoiceType.RoutePolicy)
            {
                if (userPropDto.LineUri == null) return SendBadRequestResponse("Lineuri required");
                if (userPropDto.VoicePolicy != null) return SendBadRequestResponse("Voicepolicy is not required");
                var result = ValidateLineUriInput(userId, output.SipDomainId, userPropDto.LineUri);
                if (result != null) return result;
            }
            if (userPropDto.VoiceType == SkypeVoiceType.VoicePolicy)
            {
                if (userPropDto.VoicePolicy == null) return SendBadRequestResponse("Voicepolicy required");
                if (userPropDto.LineUri != null) return SendBadRequestResponse("lineuri not required");
            }

            _skypeUserTransaction.UpdateSkypeUserAdvancedSettings(userId, userPropDto);
            return SendNoContentResponse();
        }

        /// <summary>
        /// Skype User Status
        /// </summary>
        /// <remarks>
        /// ### This service is used to enable or disable Skype user. <br />
        /// This Service Can be used to perform Four Action. <br />
        /// 1. To disable a **Enabled** user <br />
        /// 2. To enable a **Disabled** User <br />
        /// 3. To delete a **Enabled** User <br />
        /// 4. To delete a **Disabled** User <br />
        /// > **Note:** If http status 204 no content is returned, you need to poll the order Id to know the latest status of skype user.
        /// See examples below.
        /// </remarks>
        /// <response code="401">
        /// **Unauthorized** <br />
        /// **Error code:** Invalid skype user</response>
        /// <response code="400">
        /// **Bad request** <br />
        ///  **Error Code:**   <br />
        /// 1543: Skype user Id is required <br />
        /// 1544: User status is required <br />
        /// 1551: Invalid Skype user State
        /// </response>
        /// <response code="200">For delete action from BRARENEX Application, During synchronization return SkypeUserStatus Object</response>
        [Audit("SkypeUser", "AddSkypeUser", "", "")]
        [Route("{userId:int:min(1)}/status", Name = "UpdateSkypeUserStatus")]
        [HttpPut]
        public HttpResponseMessage UpdateSkypeUserStatus(int userId, SkypeUserStatusDto userStatusDto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            SkypeUserStatusDto status = null;
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }

            status = _skypeUserTransaction.UpdateSkypeUserStatus(userId, userStatusDto);

            if (status != null)
            {
                return SendCreatedResponse(new { orderId = status.OrderId }, status);
            }
            return SendNoContentResponse();
        }


        [Audit("SkypeUser", "UpdateSkypeUserForwardingSettings", "", "")]
        [Route("{userId:int:min(1)}/forwarding", Name = "UpdateSkypeUserForwardingSettings")]
        [HttpPut]
        public HttpResponseMessage UpdateSkypeUserForwardingSettings(int userId, SkypeUserForwardingSettingsDto userForwardingDto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            if (userForwardingDto.ForwardingType == SkypeUserForwardingType.Forwarded)
            {
                if (userForwardingDto.ForwardingNumber == null) return SendBadRequestResponse("forwarding number is required");
            }

            _skypeUserTransaction.UpdateSkypeUserForwardingSettings(userId, userForwardingDto);
            return SendNoContentResponse();
        }



        [Route("{userId:int:min(1)}/forwarding", Name = "GetSkypeUserForwardingSettings")]
        [HttpGet]
        public HttpResponseMessage GetSkypeUserForwardingSettings(int userId)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            return SendOkResponse(output.CallManagementSettings);
        }


        ///  <summary>
        ///  Bulk SkypeUsers Feasibility
        ///  </summary>
        ///  <remarks>
        /// ### This service is used to check if a user with a given sip address, mobile number or voice id can be provisioned in the domain.
        /// </remarks>
        ///  <response code="400">
        /// **Bad Request** <br />
        /// **Error code:** 590 <br />
        /// **Error Message:** SkypeUsers list cannot be empty <br />
        /// <br />
        /// **Error code:** 591 <br />
        /// **Error Message:** Organization Id required <br />
        /// <br />
        /// **Error code:** 1525 <br />
        /// **Error Message:** Invalid organizationId  <br />
        /// <br />
        /// **Error code:** 560 <br />
        /// **Error Message:** SkypeUsers list cannot be empty <br />
        /// </response>
        /// <response code="401">
        /// **Unauthorized** <br />
        /// **Error code:** Invalid organization
        /// </response>
        ///  <response code="200">feasibility whether user is creatable or not</response>
        [Route("bulk/feasibility")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage CheckBulkSkypeUsersFeasibility(SkypeBulkUsersFeasibilityDto input)
        {
            if (RtUser.OrganizationId != null) return SendUnAuthorizedResponse();
            var skypeUsersfeasibility = _skypeUserTransaction.BulkUsersFeasibility(input);
            return SendOkResponse(skypeUsersfeasibility);
        }


        ///  <summary>
        ///  Add SkypeUsers in Bulk.
        ///  </summary>
        ///  <remarks>
        /// ### This service is used to add users in Bulk. While adding bulk users same data can be used for samAccountName, sipaddress, line Uri, voice policy, policy profiles. <br />
        /// * Only SAM AccountName, SIP Address, Telephone Number takes dynamic data like: [FirstName]  [LastName] like this. <br />
        /// * The Account Type – Representing 0 for Standard User, 1 for ResourceUser. <br />
        /// * The VoiceType – Representing 0 for Route Policy, 1 for Voice Policy, 2 for VoiceOption. <br />
        /// * Assigning Policy profile of same policy is not possible to the user, in 1 request. <br />
        /// * [0=Standard, 1=ResourceAccount, 2=NotApplicable] <br />
        /// * [0=Enabled, 1=Disabled, 2=Deleted] <br />
        /// * In Policy Profiles, The PolicyId is got from service call in GET Policy Profiles. <br />
        /// #### Resource Account <br />
        /// A resource account is assigned to a specific resource in an organization, such as a conference room.
        /// Typically, we wouldn’t want just anyone to be able to put meetings on the schedule for that resource. <br />
        /// #### Lync Standard Account <br />
        /// A Standard Account is basically the account which you gave to you for your singing in. No special things about the account.
        ///  Standard accounts carry the 'standard' privileges for users.
        ///  </remarks>
        ///  <response code="400">
        /// **Bad Request** <br />
        /// **Error code:** 590 <br />
        /// **Error Message:** SkypeUsers list cannot be empty <br />
        /// <br />
        /// **Error code:** 591 <br />
        /// **Error Message:** Organization Id required <br />
        /// <br />
        /// **Error code:** 1525 <br />
        /// **Error Message:** Invalid organizationId  <br />
        /// </response>
        /// <response code="401">
        /// **Unauthorized** <br />
        /// **Error code:** Invalid organization
        /// </response>
        ///  <response code="200">**SkypeUsers:** List of OrderIds created for each user.</response>
        [Route("bulk")]
        [ValidateModel]
        [HttpPost]
        [Audit("SkypeUser", "AddBulkSkypeUsers", "", "")]
        public HttpResponseMessage AddBulkSkypeUsers(SkypeBulkUsersListDto input)
        {
            if (RtUser.OrganizationId != null) return SendUnAuthorizedResponse();

            //skype user feasibility
            List<ServiceResultDto> errorInfos = new List<ServiceResultDto>();
            var skypeUsersfeasibility = _skypeUserTransaction.BulkUsersFeasibility(input.BulkUsers);
            foreach (var feasible in skypeUsersfeasibility.List)
            {
                if (!feasible.Feasible)
                {
                    var info = new ServiceResultDto() { Info = feasible.SamAccountName, Title = feasible.ResultDescription, ResultCode = feasible.ResultCode };
                    errorInfos.Add(info);
                }
            }

            #region check user voicepolicies

            if (input.BulkUsers.SkypeUsers.Any(usr => usr.Voice != null && (input.BulkUsers.UsersPolicyProfiles
                                                           .Any(pro => pro.Value.VoicePolicy.RoutePolicy != null) || input.BulkUsers.PolicyProfiles
                                                           .Any(pro => pro.Value.VoicePolicy.RoutePolicy != null))))
            {
                return SendBadRequestResponse("voice route policies not allowed for users having direct line uri");
            }

            #endregion



            if (errorInfos.Count > 0)
            {
                return SendBadRequestResponse(Constants.INVALID_INPUT, errorInfos);
            }
            return SendOkResponse(_skypeUserTransaction.AddBulkSkypeUsers(input.BulkUsers));
        }

        [Route("{userId:int:min(1)}/policy-settings", Name = "UpdateSkypeUserPolicySettings")]
        [Audit("SkypeUser", "UpdateSkypeUserPolicySettings", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateSkypeUserPolicySettings(int userId, SkypeUserPolicySettingsDto userPolicySettingsDto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(userId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            _policyProfiles2UserTransaction.UpdateSkypeUserPolicySettings(userId, userPolicySettingsDto);
            return SendNoContentResponse();
        }

        [Route("{skypeUserId:int:min(1)}/pin-policy", Name = "GetSkypeUserPinPolicySettings")]
        [HttpGet]
        public HttpResponseMessage GetSkypeUserPinPolicySettings(int skypeUserId)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(skypeUserId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            // null check is conditional to remind the client if he fetch the user before update the custom pins. If nothing found, all the attributes is null.
            return SendOkResponse(output.PinPolicySettings.HasCustomPin.HasValue == false
                ? new SkypeUserPinPolicySettingsDto()
                : output.PinPolicySettings);
        }
        [Route("pin-policy", Name = "UpdateSkypeUserPinPolicySettings")]
        [Audit("SkypeUser", "UpdateSkypeUserPinPolicySettings", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateSkypeUserPinPolicySettings(SkypeUserPinPolicySettingsDto dto)
        {
            var output = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserId);
            if (output == null) return SendNotFoundResponse();
            if (RtUser.OrganizationId != null)
            {
                if (output.Organization.Id != RtUser.OrganizationId.Value) return SendBadRequestResponse("Action not allowed for this skypeuser");
            }
            var result = _skypeUserTransaction.UpdateSkypeUserPinPolicySettings(dto);
            return SendOkResponse(result);
        }


        ///  <summary>
        ///  Delegate Settings
        ///  </summary>
        ///  <remarks>
        /// ### This service is used to Accept and Decline Delegate Setting. <br />
        /// </remarks>
        ///  <response code="401">
        /// **Unauthorized** <br />
        /// **Error code:** Invalid skype user
        /// </response>
        ///  <response code="204">The Skype user delegate is updated.</response>
        [HttpPost]
        [Audit("SkypeUser", "AddSkypeUserDelegate", "", "")]
        [Route("delegate", Name = "AddSkypeUserDelegate")]
        public HttpResponseMessage AddSkypeUserDelegate(SkypeUserDelegateDto dto)
        {
            var assisgnedUser = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (assisgnedUser == null)
            {
                return SendNotFoundResponse();
            }
            if (RtUser.OrganizationId != null)
            {
                if (assisgnedUser.OrganizationId != RtUser.OrganizationId)
                {

                    return SendBadRequestResponse("Action not allowed for this skypeuser");
                }
            }
            else
            {
                if (dto.IsAccepted == false)
                {
                    if (dto.DeclineMessage == null)
                    {
                        return SendBadRequestResponse("Decline message is required");
                    }
                }
            }
            var assignedSkypeDetails = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (assignedSkypeDetails == null)
            {
                return SendNotFoundResponse();
            }
            var skypeUser = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserId);
            if (skypeUser == null)
            {
                return SendNotFoundResponse();
            }
            var skypeUserDelegate = _skypeUserTransaction.GetUserDelegate(dto.SkypeUserId, dto.SkypeUserAssignedId);
            if (skypeUserDelegate == null)
            {
                return SendNotFoundResponse();
            }
            if ((skypeUserDelegate.IsAccepted == false) && dto.ByAssigned == true)
            {
                return SendBadRequestResponse("Delegate accepted by user id required");
            }

            _skypeUserTransaction.AddSkypeUserDelegate(dto);
            return SendNoContentResponse();

        }


        ///  <summary>
        ///  Remove Delegate
        ///  </summary>
        ///  <remarks>
        /// ### This service is used to Remove Delegate. <br />
        /// </remarks>
        ///  <response code="401">
        /// **Unauthorized** <br />
        /// **Error code:** Invalid skype user
        /// </response>
        ///  <response code="204">The Skype user delegate is removed</response>
        [HttpDelete]
        [Route("delegate", Name = "RemoveSkypeUserDelegate")]
        [Audit("SkypeUser", "RemoveSkypeUserDelegate", "", "")]
        public HttpResponseMessage RemoveSkypeUserDelegate(SkypeUserDelegateDto dto)
        {
            var assisgnedUser = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (assisgnedUser == null)
            {
                return SendNotFoundResponse();
            }
            if (RtUser.OrganizationId != null)
            {
                if (assisgnedUser.OrganizationId != RtUser.OrganizationId)
                {
                    return SendBadRequestResponse("Action not allowed for this skypeuser");
                }
            }
            else
            {
                if (dto.ByAssigned == false)
                {
                    return SendBadRequestResponse("Action not allowed for this skypeuser");
                }
            }
            var assignedSkypeDetails = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (assignedSkypeDetails == null)
            {
                return SendNotFoundResponse();
            }
            var skypeUser = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserId);
            if (skypeUser == null)
            {
                return SendNotFoundResponse();
            }

            var skypeUserDelegate = _skypeUserTransaction.GetUserDelegate(dto.SkypeUserId, dto.SkypeUserAssignedId);
            if (skypeUserDelegate == null)
            {
                return SendNotFoundResponse();
            }
            _skypeUserTransaction.RemoveSkypeUserDelegate(dto);
            return SendNoContentResponse();
        }

        ///  <summary>
        ///  Add Team Member
        ///  </summary>
        ///  <remarks>
        /// ### This service is used to Add Team Member. <br />
        /// </remarks>
        ///  <response code="401">
        /// **Unauthorized** <br />
        /// **Error code:** Invalid skype user
        /// </response>
        ///  <response code="204">The Skype user team is added</response>
        [HttpPost]
        [Route("teammember", Name = "AddSkypeUserTeamMember")]
        [Audit("SkypeUser", "AddSkypeUserTeamMember", "", "")]
        public HttpResponseMessage AddSkypeUserTeamMember(SkypeUserTeamDto dto)
        {
            var assignedUser = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (assignedUser == null)
            {
                return SendNotFoundResponse();
            }
            if (RtUser.OrganizationId != null)
            {
                if (assignedUser.OrganizationId != RtUser.OrganizationId)
                {
                    return SendBadRequestResponse("Action not allowed for this assigned skypeuser");
                }
            }
            var skypeUserAssigned = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (skypeUserAssigned == null)
            {
                return SendNotFoundResponse();
            }
            var toBeAssigned = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserId);
            if (toBeAssigned == null)
            {
                return SendNotFoundResponse();
            }

            var skypeTeam = _skypeUserTransaction.GetSkypeUsersTeam(dto.SkypeUserId, dto.SkypeUserAssignedId);
            if (skypeTeam != null)
            {
                return SendBadRequestResponse("Team already exists");
            }
            _skypeUserTransaction.AddSkypeUserTeam(dto);
            return SendNoContentResponse();
        }

        ///  <summary>
        ///  Remove Team Member
        ///  </summary>
        ///  <remarks>
        /// ### This service is used to Remove Team Member. <br />
        /// </remarks>
        ///  <response code="401">
        /// **Unauthorized** <br />
        /// **Error code:** Invalid skype user
        /// </response>
        ///  <response code="204">The Skype user team is removed</response>
        [Audit("SkypeUser", "RemoveSkypeUserTeamMember", "", "")]
        [Route("teammember", Name = "RemoveSkypeUserTeamMember")]
        [HttpDelete]
        public HttpResponseMessage RemoveSkypeUserTeamMember(SkypeUserTeamDto dto)
        {
            var assignedUser = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (assignedUser == null)
            {
                return SendNotFoundResponse();
            }
            if (RtUser.OrganizationId != null)
            {
                if (assignedUser.OrganizationId != RtUser.OrganizationId)
                {
                    return SendBadRequestResponse("Action not allowed for this assigned skypeuser");
                }
            }
            var skypeUserAssigned = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserAssignedId);
            if (skypeUserAssigned == null)
            {
                return SendNotFoundResponse();
            }
            var toBeAssigned = _skypeUserTransaction.GetSkypeUserDetails(dto.SkypeUserId);
            if (toBeAssigned == null)
            {
                return SendNotFoundResponse();
            }
            var skypeTeam = _skypeUserTransaction.GetSkypeUsersTeam(dto.SkypeUserId, dto.SkypeUserAssignedId);
            if (skypeTeam == null)
            {
                return SendNotFoundResponse();
            }
            _skypeUserTransaction.RemoveSkypeUserTeam(dto);
            return SendNoContentResponse();
        }




        #region private method



        private Api_Pool GetPoolFromSipAddress(string sipaddr)
        {
            var orgSip = sipaddr.Split('@')[1];
            //get all registrar pool
            var pools = _skypeSipDomainTransaction.GetServerRegistrarPool();

            var rPool = pools.FirstOrDefault(pool => pool.ServerPool.Lyncserver.Select(sip => sip.SipAddress)
                       .Contains(orgSip, StringComparer.OrdinalIgnoreCase));

            if (rPool != null)
            {
                var pool = _serversTransaction.GetPoolFromPoolId(rPool.ServerPoolId);
                return pool;
            }

            return null;
        }

        private HttpResponseMessage ValidateLineUriInput(int skypeUserId, int sipDomainId, SkypeUserLineUriDto input)
        {
            var lineUri = _lineUriTransaction.GetSkypeUserLineUri(input.Id);
            // check lineUri available or not

            if (lineUri == null) return SendBadRequestResponse(Constants.INVALID_LINEURI_MESSAGE);
            // line uri Selected Available?
            if (lineUri.Available == false)
            {
                if (lineUri.SkypeUserId != skypeUserId)
                {
                    return SendBadRequestResponse("LineUriId is not available");
                }
            }
            //line uri belongs to the user (-->check with sipdomain)
            var sipDomain = _skypeSipDomainTransaction.GetSipDomain(sipDomainId);
            if (lineUri.Name.IndexOf(sipDomain.SipAddress, StringComparison.OrdinalIgnoreCase) < 0)
            {
                return SendBadRequestResponse("User belongs to different sip domain");
            }
            return null;
        }


        #endregion




    }
}
