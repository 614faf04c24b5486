using AutoMapper;
using DynamicExpresso;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Enums;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.DAL;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.DomainRegistrants;
using BRARENEX.Workflow.Apis.Models.DomainTLDs;
using BRARENEX.Workflow.Apis.Models.Users;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Utilities.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("domain-registration")]
    [ValidateRights]
    public class DomainRegistrationController : BaseController
    {
        readonly IUserPermissionsTransaction _userPermTransaction;
        readonly IDomainRegistrationTransaction _domainRegistrationTransaction;
        readonly IDomainRegistrantsTransaction _domainRegistrantsTransaction;

        public DomainRegistrationController(IDomainRegistrationTransaction domainRegistrationTransaction, IUserPermissionsTransaction userPermTransaction, IDomainRegistrantsTransaction domainRegistrantsTransaction)
        {
            _domainRegistrationTransaction = domainRegistrationTransaction;
            _userPermTransaction = userPermTransaction;
            _domainRegistrantsTransaction = domainRegistrantsTransaction;
        }

        /// <summary>
        /// Get all registered domains of registrant
        /// </summary>
        /// <param name="searchDto">Pass the filters to GetAllRegisteredDomains</param>
        /// <returns></returns>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllRegisteredDomains([FromUri]RegisteredDomainSearchDto searchDto)
        {
            var baseUrl = Url.Content("~/");

            var result = _domainRegistrationTransaction.GetAllRegisteredDomains(searchDto, baseUrl);

            return StatusCode(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Check if a domain is available or not
        /// </summary>
        /// <param name="domainName">Domain name to search</param>
        /// <returns></returns>
        [Route("check-availabilty/{domainName}")]
        [HttpGet]
        public HttpResponseMessage CheckDomainAvailability(string domainName)
        {
            var result = _domainRegistrationTransaction.CheckDomainAvailability(domainName);

            return StatusCode(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Registers a domain
        /// </summary>
        /// <param name="input">RegisteredDomainDto as the input</param>
        /// <returns></returns>
        [Audit("DomainRegistration", "RegisterDomain", "", "input.DomainName")]
        [ValidateModel]
        [HttpPost]
        [Route("")]
        public HttpResponseMessage RegisterDomain(RegisteredDomainDto input)
        {
            var result = _domainRegistrationTransaction.RegisterDomain(input);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, new { success = true, data = result.Result });
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// Shows the details of registered domain name
        /// </summary>
        /// <param name="registrationId">registrationId must be an int as well as must be positive</param>
        /// <returns>Detailed information of the registered domain</returns>
        [Route("{registrationId:int:min(1)}", Name = "GetRegisteredDomainDetails")]
        [HttpGet]
        public HttpResponseMessage GetRegisteredDomainDetails(int registrationId)
        {
            var result = _domainRegistrationTransaction.GetRegisteredDomainDetails(registrationId);

            return StatusCode(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Should be able to change a very specific domain's password, validations are followed for the password reset
        /// </summary>
        /// <param name="registrationId">registrationId must be type int as well as must be positive</param>
        /// <param name="inputDto">inputDto should be of type DomainChangePasswordDto and should be valid</param>
        /// <returns></returns>
        [Audit("DomainRegistration", "ChangePassword", "registrationId", "")]
        [ValidateModel]
        [Route("{registrationId:int:min(1)}/change-password")]
        [HttpPut]
        public HttpResponseMessage ChangePassword(int registrationId, DomainChangePasswordDto inputDto)
        {
            return HandleResponse(_domainRegistrationTransaction.ChangePassword(registrationId, inputDto));
        }

        /// <summary>
        /// Should be able to change Name Servers of an existing registered domain
        /// </summary>
        /// <param name="registrationId">registrationId must be type int as well as must be positive</param>
        /// <param name="inputDto">inputDto should be of type DomainNameServersDto and should be valid</param>
        /// <returns>Returns the success if succeeded otherwise NotModified</returns>
        [Audit("DomainRegistration", "ChangeNameServers", "registrationId", "")]
        [ValidateModel]
        [Route("{registrationId:int:min(1)}/change-nameservers")]
        [HttpPut]
        public HttpResponseMessage ChangeNameServers(int registrationId, DomainNameServersDto inputDto)
        {
            return HandleResponse(_domainRegistrationTransaction.ChangeNameServers(registrationId, inputDto));
        }

        /// <summary>
        /// Should be able to add/update required fields for making domain name lock/unlock
        /// </summary>
        /// <param name="registrationId">registrationId must be type int as well as must be positive</param>
        /// <param name="inputDto">inputDto should be of type DomainLockStatusDto and should be valid</param>
        /// <returns>Returns the success if succeeded otherwise NotModified</returns>
        [Audit("DomainRegistration", "ChangeDomainLockStatus", "registrationId", "")]
        [ValidateModel]
        [Route("{registrationId:int:min(1)}/change-lock")]
        [HttpPut]
        public HttpResponseMessage ChangeDomainLockStatus(int registrationId, DomainLockStatusDto inputDto)
        {
            return HandleResponse(_domainRegistrationTransaction.ChangeDomainLockStatus(registrationId, inputDto));
        }

        /// <summary>
        /// Should be able to email the Mail to the Registrants mail address
        /// </summary>
        /// <param name="registrationId">registrationId must be type int as well as must be positive</param>
        /// <returns>Returns the success if succeeded otherwise NotModified</returns>
        [Audit("DomainRegistration", "EmailEPPCode", "registrationId", "")]
        [ValidateModel]
        [Route("{registrationId:int:min(1)}/email-eppcode")]
        [HttpPut]
        public HttpResponseMessage EmailEPPCode(int registrationId)
        {
            return HandleResponse(_domainRegistrationTransaction.EmailEPPCode(registrationId));
        }

        /// <summary>
        /// Should be able to delete an existing registered domain and corresponding details
        /// </summary>
        /// <param name="registrationId">registrationId must be type int as well as must be positive</param>
        /// <returns>Returns the success if succeeded otherwise NotModified</returns>
        [Audit("DomainRegistration", "DeleteRegisteredDomain", "registrationId", "")]
        [HttpDelete]
        [Route("{registrationId:int:min(1)}")]
        public HttpResponseMessage DeleteRegisteredDomain(int registrationId)
        {
            return HandleResponse(_domainRegistrationTransaction.DeleteRegisteredDomain(registrationId));
        }

        /// <summary>
        /// This API is useful to renew domain with specific year of registered domain
        /// </summary>
        /// <param name="registrationId">registrationId must be type int as well as must be positive</param>
        /// <param name="inputDto">inputDto should be of type DomainRenewDto and should be valid</param>
        /// <returns>Returns the success if succeeded otherwise forbidden</returns>
        [ValidateModel]
        [Audit("DomainRegistration", "RenewDomain", "registrationId", "")]
        [Route("{registrationId:int:min(1)}/domain-renew")]
        [HttpPut]
        public HttpResponseMessage RenewDomain(int registrationId, DomainRenewDto inputDto)
        {
            return HandleResponse(_domainRegistrationTransaction.RenewDomain(registrationId, inputDto));
        }
        /// <summary>
        /// Get whois contact details against registered domainname 
        /// </summary>
        /// <param name="registrationId">registrationId must be type int as well as must be positive</param>
        /// <returns>Returns the success if succeeded otherwise forbidden</returns>
        [Route("{registrationId:int:min(1)}/whois-contact", Name = "GetWhoIsDetails")]
        [HttpGet]
        public HttpResponseMessage GetWhoIsDetails(int registrationId)
        {
            return HandleResponse(_domainRegistrationTransaction.GetWhoIsDetails(registrationId));
        }

        /// <summary>
        /// This API should be able to add a domain under the store and should also update the capping for corresponding registrant
        /// consumer adds a domain, couple of things to be considered here
        /// 1. Added domain name should have right TLD name to support our product lines
        /// 2. Capping should be taken into consideretion
        /// </summary>
        /// <param name="input">input should be of type AddRegisteredDomainDto and should be valid</param>
        /// <returns>Returns the success if succeeded otherwise forbidden</returns>
        [ValidateModel]
        [Audit("DomainRegistration", "AddDomain", "", "input.DomainName")]
        [HttpPost]
        [Route("add-domain")]
        public HttpResponseMessage AddDomain(AddRegisteredDomainDto input)
        {
            var result = _domainRegistrationTransaction.AddDomain(input);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, new { success = true });
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// This method should be able to update administrative contact information
        /// </summary>
        /// <param name="registrationId">registrationId should be of type int and positive</param>
        /// <param name="inputDto"> inputDto is containing TLD's contact information</param>
        /// <returns>Returns new contact information if succeeded otherwise NotModified</returns>
        [ValidateModel]
        [Audit("DomainRegistration", "AdministrativeContact", "registrationId", "inputDto.DomainName")]
        [HttpPut]
        [Route("{registrationId:int:min(1)}/administrative-contact")]
        public HttpResponseMessage AdministrativeContact(int registrationId, DomainContactDto inputDto)
        {
            var result = _domainRegistrationTransaction.ManageAdministrativeContact(registrationId, inputDto);

            return HandleResponse(result);
        }

        /// <summary>
        /// This method should be able to update technical contact information
        /// </summary>
        /// <param name="registrationId">registrationId should be of type int and positive</param>
        /// <param name="inputDto"> inputDto is containing TLD's contact information</param>
        /// <returns>Returns new contact information if succeeded otherwise NotModified</returns>
        [ValidateModel]
        [Route("{registrationId:int:min(1)}/technical-contact")]
        [Audit("DomainRegistration", "TechnicalContact", "registrationId", "inputDto.DomainName")]
        [HttpPut]
        public HttpResponseMessage TechnicalContact(int registrationId, DomainContactDto inputDto)
        {
            var result = _domainRegistrationTransaction.ManageTechnicalContact(registrationId, inputDto);

            return HandleResponse(result);
        }

        /// <summary>
        /// This method should be able to update registrant contact information
        /// registry communication should take place 
        /// </summary>
        /// <param name="registrationId">registrationId should be of type int and positive</param>
        /// <param name="inputDto"> inputDto is containing TLD's contact information</param>
        /// <returns>Returns new contact information if succeeded otherwise NotModified</returns>
        [ValidateModel]
        [Audit("DomainRegistration", "RegistrantContact", "registrationId", "inputDto.DomainName")]
        [HttpPut]
        [Route("{registrationId:int:min(1)}/registrant-contact")]
        public HttpResponseMessage RegistrantContact(int registrationId, DomainContactDto inputDto)
        {
            var result = _domainRegistrationTransaction.ManageRegistrantContact(registrationId, inputDto);

            return HandleResponse(result);
        }

        /// <summary>
        /// This method should be able to update billing contact information
        /// </summary>
        /// <param name="registrationId">registrationId should be of type int and positive</param>
        /// <param name="inputDto"> inputDto is containing TLD's contact information</param>
        /// <returns>Returns new contact information if succeeded otherwise NotModified</returns>
        [ValidateModel]
        [Audit("DomainRegistration", "RegistrantContact", "registrationId", "")]
        [HttpPut]
        [Route("{registrationId:int:min(1)}/bill-contact")]
        public HttpResponseMessage BillContact(int registrationId, DomainContactDto inputDto)
        {
            var result = _domainRegistrationTransaction.ManageBillContact(registrationId, inputDto);

            if (result == null)
            {
                return StatusCode(HttpStatusCode.NotModified, result);
            }

            return StatusCode(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// This method creates new contact associated with the registrant
        /// </summary>
        /// <param name="registrantName">registrantName should be of type string and unique</param>
        /// <param name="inputDto">inputDto is the object of DomainContactDto</param>
        /// <returns>Returns if contact has been succesfully added otherwise exception</returns>
        [ValidateModel]
        [Route("{registrantName}/contact")]
        [Audit("DomainRegistration", "CreateContact", "Given", "")]
        [HttpPost]
        public HttpResponseMessage CreateContact(string registrantName, DomainContactDto inputDto)
        {
            var result = _domainRegistrantsTransaction.CreateContact(registrantName, inputDto);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, new { success = true });
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// This method Update associated contact with the registrant
        /// </summary>
        /// <param name="registrantName">registrantName should be of type string and unique</param>
        /// <param name="inputDto">inputDto is the object of DomainContactDto</param>
        /// <returns>Returns if contact has been succesfully updated otherwise exception</returns>
        [ValidateModel]
        [Route("{registrantName}/contact")]
        [Audit("DomainRegistration", "UpdateContact", "Given", "")]
        [HttpPut]
        public HttpResponseMessage UpdateContact(string registrantName, DomainContactDto inputDto)
        {
            var result = _domainRegistrantsTransaction.UpdateContact(registrantName, inputDto);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, new { success = true });
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// This public method is created to get all contacts of specific domain registrant based specific parameters 
        /// </summary>
        /// <param name="registrantName">registrantName should be of type stirng</param>
        /// <param name="input">input object is of type DomainContactSearchDto"</param>
        /// <returns>Returns all contacts and if error occurs returns exception</returns>
        [Route("{registrantName}/contact")]
        [HttpGet]
        public HttpResponseMessage GetAllContacts(string registrantName, [FromUri]DomainContactSearchDto input)
        {
            var result = _domainRegistrantsTransaction.GetAllContacts(registrantName, input);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, result.Result);
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// This public method is created to get all contacts of specific domain registrant based specific parameters
        /// </summary>
        /// <param name="registrantName">registrantName should be of type stirng</param>
        /// <param name="searchDto">Pass the filters to GetAllContactsWithDetails</param>
        /// <returns>Returns dynamic result if exception does not occur otherwise it return exception message</returns>
        [Route("{registrantName}/contacts-with-details")]
        [HttpGet]
        public HttpResponseMessage GetAllContactsWithDetails(string registrantName, [FromUri]DomainContactSearchDto searchDto)
        {
            var result = _domainRegistrantsTransaction.GetAllContactsWithDetails(registrantName, searchDto);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, result.Result);
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// This public method is created to return specific contact by contact handle
        /// </summary>
        /// <param name="registrantName">registrantName should be of type string</param>
        /// <param name="handle">handle should be of type string</param>
        /// <param name="searchDto">Pass the filters to GetAllContacts</param>
        /// <returns>Returns contacts information</returns>
        [Route("{registrantName}/contact/{handle}")]
        [HttpGet]
        public HttpResponseMessage GetContactsDetails(string registrantName, string handle, [FromUri]DomainContactSearchDto searchDto)
        {
            var result = _domainRegistrantsTransaction.GetContactsDetails(registrantName, handle);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, result.Result);
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// This public method is created to delete contact of specific domain registrant based on registrantName and handle
        /// </summary>
        /// <param name="registrantName">registrantName should be of type string</param>
        /// <param name="handle">handle should be of type string</param>
        /// <param name="searchDto">Pass the filters to GetAllContacts</param>
        /// <returns>Returns if contact has been succesfully deleted otherwise exception</returns>
        [HttpDelete]
        [Route("{registrantName}/contact/{handle}")]
        public HttpResponseMessage DeleteContact(string registrantName, string handle, [FromUri]DomainContactSearchDto searchDto)
        {
            var result = _domainRegistrantsTransaction.DeleteContact(registrantName, handle);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, new { success = true });
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        /// <summary>
        /// A copy contact action should be available to copy an existing contact to multiple D.Registrants
        /// </summary>
        /// <param name="registrantName">registrantName should be of type string</param>
        /// <param name="inputDto">inputDto is an object of CopyContactDto</param>
        /// <returns>Returns identity of contact it is sucsessfully completed other wise exception</returns>
        [ValidateModel]
        [Audit("DomainRegistration", "CopyContact", "ExistingTldId", "")]
        [HttpPost]
        [Route("{registrantName}/contact/copy")]
        public HttpResponseMessage CopyContact(string registrantName, CopyContactDto inputDto)
        {
            var result = _domainRegistrantsTransaction.CopyContact(registrantName, inputDto);

            if (result.IsSucceed)
            {
                return StatusCode(HttpStatusCode.OK, result.Result);
            }
            else
            {
                return StatusCode(HttpStatusCode.Forbidden, new { success = false, message = result.Exception });
            }
        }

        bool CheckIfUserIsAuthorized(ref int registrantId, ref int ownerId, string ApiModule)
        {
            var registrant = _domainRegistrantsTransaction.GetDomainRegistrantByName(CurrentUser) as DomainRegistrantDto;

            if (registrant != null)
            {
                registrantId = registrant.Identity;
            }

            var userRight = _userPermTransaction.CheckIfUserHasAuthorization(ResourceActionEnum.Import, ApiModule).Result as UserPermissionResultDto;

            if (userRight == null || !userRight.HasPermission)
            {
                return false;
            }

            ownerId = userRight.Code;

            return true;
        }

        /// <summary>
        /// Check if registrant, contact, username or group already exist
        /// </summary>
        /// <param name="input">DomainRegistrantExistenceDto as the input</param>
        /// <returns></returns>
        [Route("registrant/existence", Name = "CheckRegistrantExistence")]
        [HttpGet]
        public HttpResponseMessage CheckRegistrantExistence([FromUri]DomainRegistrantExistenceDto input)
        {
            int registrantId = int.MinValue;
            int ownerId = int.MinValue;

            if (CheckIfUserIsAuthorized(ref registrantId, ref ownerId, "DomainRegistrants"))
            {
                var result = _domainRegistrationTransaction.CheckRegistrantExistence(input);

                return StatusCode(HttpStatusCode.OK, result);
            }

            return StatusCode(HttpStatusCode.NotAcceptable, new { success = false, message = PageMessages.Unauthorized });
        }

        /// <summary>
        /// Get domain info, including the authinfo of asked domain identity
        /// </summary>
        /// <param name="registeredDomainId"> registeredDomainId should be of type int</param>
        /// <returns>Returns details of registered domain including registant's recod</returns>
        [Route("{registeredDomainId:int:min(1)}/auth-info", Name = "GetAuthInfo")]
        [HttpGet]
        public HttpResponseMessage GetAuthInfo(int registeredDomainId)
        {
            return HandleResponse(_domainRegistrationTransaction.GetAuthInfo(registeredDomainId));
        }

        /// <summary>
        /// After successful request header of that one-time-use password it should be regenerated to new 6-figure password
        /// </summary>
        /// <param name="registeredDomainId">registeredDomainId should be of type int</param>
        /// <returns>Returns sucess it it works otherwise NotModified</returns>
        [Route("{registeredDomainId:int:min(1)}/auth-info/reset")]
        [Audit("DomainRegistration", "ResetAuthInfo", "registrationId", "")]
        [HttpPut]
        public HttpResponseMessage ResetAuthInfo(int registeredDomainId)
        {
            return HandleResponse(_domainRegistrationTransaction.ResetAuthInfo(registeredDomainId));
        }

        /// <summary>
        /// Verify (one-time-use) password with whois.
        /// </summary>
        /// <param name="registeredDomainId">registeredDomainId should be of type int</param>
        /// <param name="input">input object is of type DomainAuthInfoDto</param>
        /// <returns>Returns invalid if registeredDomainId exits other wise NotModified</returns>
        [Route("{registeredDomainId:int:min(1)}/auth-info/verify", Name = "VerifyAuthInfo")]
        [HttpPut]
        public HttpResponseMessage VerifyAuthInfo(int registeredDomainId, DomainAuthInfoDto input)
        {
            return HandleResponse(_domainRegistrationTransaction.VerifyAuthInfo(registeredDomainId, input));
        }

        /// <summary>
        /// Check reflex connectivity
        /// </summary>
        /// <param name="input">input is an object of type ConnectivityDto</param>
        /// <returns>Returns Ok if there is connectiont to reflex or not otherwise exception</returns>
        [Route("reflex/connectivity")]
        [HttpPut]
        [Audit("DomainRegistration", "ResetAuthInfo", "registrationId", "")]
        public HttpResponseMessage CheckConnectivity(ConnectivityDto input)
        {
            return StatusCode(HttpStatusCode.OK, new
            {
                success = _domainRegistrationTransaction.CheckConnectivity(input)
            });
        }

        /// <summary>
        /// Migrate Domains
        /// This public method migrates Resources of Domains with TLDs of the given D.Registrant ,Meaning assigns/unassigns given TLDs to the given resources including Contacts of each Domain
        /// </summary>
        /// <param name="registrantId">registrantId must be int as well as must be positive</param>
        /// <param name="input">MigrateDomainRegistrationResourcesDto as the input</param>
        /// <returns></returns>
        [ValidateModel]
        [Audit("DomainRegistration", "MigrateDomains", "registrantId", "")]
        [Route("{registrantId:int:min(1)}/migrate")]
        [HttpPut]
        public HttpResponseMessage MigrateDomains(int registrantId, MigrateDomainRegistrationResourcesDto input)
        {
            var registrant = _domainRegistrantsTransaction.GetDomainRegistrantById(registrantId) as DomainRegistrantDto;

            if (registrant == null)
            {
                return StatusCode(HttpStatusCode.NotModified, new { success = false, message = "Registrant is not available." });
            }

            var registrantName = registrant.UserName;

            var ownerId = TransactionBase.LoggedInUser.OwnerId;
            var apiUserId = TransactionBase.LoggedInUser.Identity;

            Task.Factory.StartNew(() =>
            {
                var validRegisteredDomains = new List<DomainRegistrationDto>();

                var erroredRegisteredDomains = new List<ErroredDomainRegistrationDto>();

                BulkServiceHelper.BulkCall(input.RegisteredDomains, oneDomain =>
                {
                    var getOldValue = _domainRegistrationTransaction.GetRegisteredDomainByName(registrantName, oneDomain.DomainName) as DomainRegistrationDto;

                    if (getOldValue != null)
                    {
                        var addInput = new AddRegisteredDomainDto
                        {
                            DomainName = oneDomain.DomainName,
                            Languages = oneDomain.Languages,
                            NoOfYears = oneDomain.NoOfYears,
                            TLDs = input.Tlds,
                            SourceName = RegistrantConstants.NbsOperatorName,
                            RegistrantName = registrantName,
                            OwnerId = ownerId,
                            RegistrantId = registrantId,
                            ApiUserId = apiUserId
                        };

                        var processResult = ServiceUnitOfWork.DomainRegistrationService.AddRegisteredDomain(addInput);

                        if (processResult.IsSucceed)
                        {
                            validRegisteredDomains.Add(new DomainRegistrationDto
                            {
                                DomainName = oneDomain.DomainName,
                                NewStatus = BillingConstants.Success
                            });
                        }
                        else
                        {
                            erroredRegisteredDomains.Add(new ErroredDomainRegistrationDto
                            {
                                DomainName = oneDomain.DomainName,
                                Exception = processResult.Exception,
                                OldStatus = input.OldTldStatus,
                                NewStatus = !string.IsNullOrEmpty(processResult.NewStatus) ? processResult.NewStatus : BillingConstants.Failed
                            });
                        }
                    }
                    else
                    {
                        var result = _domainRegistrationTransaction.MigrateRegisteredDomain(registrantName, oneDomain.DomainName, input.Tlds);

                        if (result.IsSucceed)
                        {
                            validRegisteredDomains.Add(new DomainRegistrationDto
                            {
                                DomainName = oneDomain.DomainName,
                                NewStatus = input.NewTldStatus
                            });
                        }
                        else
                        {
                            erroredRegisteredDomains.Add(new ErroredDomainRegistrationDto
                            {
                                DomainName = oneDomain.DomainName,
                                Exception = result.Exception,
                                OldStatus = input.OldTldStatus,
                                NewStatus = BillingConstants.Failed
                            });
                        }
                    }

                    return 0;
                }, out string exceptionMessage);

                var resultHook = new DomainRegistrationHookDto()
                {
                    Type = ServiceConstants.DOMAINTLDS,
                    Action = HookConstants.MIGRATERESOURCES,
                    Data = new
                    {
                        Valid = validRegisteredDomains,
                        Errored = erroredRegisteredDomains
                    },
                    Control = new
                    {
                        ApiUserId = apiUserId,
                        RegistrantId = registrantId,
                        ResourceId = ownerId
                    }
                };

                BroadcastHook(resultHook);

            });

            return StatusCode(HttpStatusCode.OK, new { success = true, message = "Migration process has started, it might take up to some seconds and delivered to you using our hook." });
        }

        /// <summary>
        /// Migrate Domains Contacts
        /// This public method migrates Contacts of Domains with TLDs of the given D.Registrant ,Meaning assigns given contacts to given resources including Contacts of each Domain
        /// </summary>
        /// <param name="registrantId">registrantId must be int as well as must be positive</param>
        /// <param name="input">Pass MigrateDomainRegistrationContactsDto as the input</param>
        /// <returns></returns>
        [Route("{registrantId:int:min(1)}/contacts/migrate")]
        [ValidateModel]
        [Audit("DomainRegistration", "MigrateDomains", "registrantId", "")]
        [HttpPut]
        public HttpResponseMessage MigrateContacts(int registrantId, MigrateDomainRegistrationContactsDto input)
        {
            var ownerId = TransactionBase.LoggedInUser.OwnerId;
            var apiUserId = TransactionBase.LoggedInUser.Identity;

            Task.Factory.StartNew(() =>
            {
                var validRegisteredDomains = new List<DomainRegistrationDto>();

                var erroredRegisteredDomains = new List<ErroredDomainRegistrationDto>();

                BulkServiceHelper.BulkCall(input.RegisteredDomains, oneDomain =>
                {
                    var processResult = ServiceUnitOfWork.DomainRegistrationService.MigrateRegisteredDomainContacts(new MigrateDomainRegistrationContactsInputDto
                    {
                        RegistrantId = registrantId,
                        DomainTldId = oneDomain.Identity,
                        OwnerId = ownerId,
                        Contacts = input.Contacts,
                        AddedBy = apiUserId
                    });

                    if (processResult.IsSucceed)
                    {
                        validRegisteredDomains.Add(new DomainRegistrationDto { DomainName = oneDomain.DomainName, NewStatus = BillingConstants.Success });
                    }
                    else
                    {
                        erroredRegisteredDomains.Add(new ErroredDomainRegistrationDto { DomainName = oneDomain.DomainName, Exception = processResult.Exception, NewStatus = BillingConstants.Failed });
                    }

                    return 0;
                }, out string exceptionMessage);

                BroadcastHook(new DomainRegistrationHookDto()
                {
                    Type = ServiceConstants.DOMAINTLDS,
                    Action = HookConstants.MIGRATERESOURCES,
                    Data = new
                    {
                        Valid = validRegisteredDomains,
                        Errored = erroredRegisteredDomains,
                        Exception = exceptionMessage
                    },
                    Control = new
                    {
                        ApiUserId = apiUserId,
                        RegistrantId = registrantId,
                        ResourceId = ownerId
                    }
                });
            });

            return StatusCode(HttpStatusCode.OK, new { success = true, message = "Migration process has started, it might take up to some seconds and delivered to you using our hook." });
        }
    }
}
