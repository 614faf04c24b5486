/*
 * Manages Office 365 public folders for an organization. It stores folder rows through the unit of
 * work and checks or changes the organization's Office 365 subscription allocation when folders
 * are added, mail-enabled or deleted. Provisioning tasks are queued through Installer.PerformTask
 * so the change reaches Exchange later. Sender lists, email addresses and client permissions are
 * read live from Endpoints.ExchangeServer, while changes to them are posted as JSON through
 * PostServiceHelper and the HTTP status is turned into a StatusDto. Every public method opens its
 * own UnitOfWorkScope and calls Complete on each path it takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.Exchange;
using AutoMapper;
using BRARENEX.Workflow.Apis.ViewModels.Apis;

namespace BRARENEX.Workflow.Apis.Transactions
{
    using DAL = BRARENEX.DAL.Entities;
    using Constants = BRARENEX.Common.Constants.Constants;

    /// <summary>
    /// Office 365 PublicFolder Transaction
    /// </summary>
    public partial class Office365PublicFolderTransaction : TransactionBase, IOffice365PublicFolderTransaction
    {
        /// <summary>
        /// private variable for endpoints transaction
        /// </summary>
        private IEndpointsTransaction _endpointsTransaction;
        /// <summary>
        /// Property for endpoints transaction
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            // Creates an EndpointsTransaction on first read and reuses it on later reads; the
            // setter lets a caller put a different IEndpointsTransaction in place before the first
            // read.
            get { return _endpointsTransaction ?? (_endpointsTransaction = new EndpointsTransaction()); }
            set { _endpointsTransaction = value; }
        }

        /// <summary>
        /// Get Exchange mail domain details from domain name
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        private DAL.ExchangeMailDomain GetExchangeMailDomain(string domainName, int orgId)
        {
            // Only the stored DomainName is lowercased before comparing, so callers must pass
            // domainName already in lower case, as AddO365PublicFolder does; the match is also
            // limited to the given organization.
            return UnitOfWork.Repository<DAL.ExchangeMailDomain>().Single(x => x.DomainName.ToLower() == domainName && x.OrganizationId == orgId);
        }

        /// <summary>
        /// Get organization details
        /// </summary>
        /// <param name="orgID"></param>
        /// <returns></returns>
        private DAL.Organization GetOrganization(int orgID)
        {
            // Loads the organization row by key; its result feeds an
            // OrganizationSubscriptionManager for allocating or releasing public folder licenses.
            return UnitOfWork.Repository<DAL.Organization>().SingleById(orgID);
        }

        /// <summary>
        /// Add O365 public folder details
        /// </summary>
        /// <param name="publicFolderDto"></param>
        /// <returns></returns>
        public O365PublicFolderDto AddO365PublicFolder(O365PublicFolderDto publicFolderDto)
        {
            // Holds whichever DTO is returned: the mapped new row on success, or the caller's own
            // DTO carrying the failure result.
            O365PublicFolderDto publicFolder = null;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                string domainName = publicFolderDto.PublicFolderEmail.Split('@')[1].ToLower();
                // Duplicate check: a folder already exists when the organization matches, the
                // email matches ignoring case, and its domain's name equals the lowercased domain.
                var exPublicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.OrganizationId == publicFolderDto.OrganizationId
                                   && x.PublicFolderEmail.ToLower() == publicFolderDto.PublicFolderEmail.ToLower() && x.ExchangeMailDomain.DomainName == domainName);
                if (exPublicFolder == null)
                {
                    #region Check license quote
                    var org = GetOrganization(publicFolderDto.OrganizationId);
                    // Resolves the mail domain row whose key the new folder will reference and
                    // whose subscription supplies the license.
                    var exchangeMailDomain = GetExchangeMailDomain(domainName, publicFolderDto.OrganizationId);
                    var subscriptionManager = new OrganizationSubscriptionManager(org, LoadedSubscriptions);
                    // Allocation is tried only when the domain has an Office 365 subscription;
                    // without one the result is a failure tagged AllocationError and no allocation
                    // is attempted.
                    var allocationResult = exchangeMailDomain.Office365SubscriptionId.HasValue
                                                               ? subscriptionManager.AllocateOffice365PublicFolderForDomain(exchangeMailDomain.Office365SubscriptionId.Value)
                                                               : OperationResult<int>.Fail("There is no Office 365 license assigned for this organization.", user_message: "There is no Office 365 license assigned for this organization.",
                                                                                          number: (int)TransactionErrorTypes.AllocationError);
                    #endregion

                    // Only a successful allocation leads to a saved row and a queued task; a
                    // failed one leaves the database unchanged.
                    if (allocationResult.Success)
                    {
                        // Copies the DTO fields onto a new entity, then sets the domain key and a
                        // UTC creation time that the DTO does not supply.
                        DAL.Office365PublicFolder dalObj = Mapper.Map<O365PublicFolderDto, DAL.Office365PublicFolder>(publicFolderDto);
                        dalObj.ExchangeMailDomainId = exchangeMailDomain.ExchangeMailDomainId;
                        dalObj.DateCreated = DateTime.UtcNow;
                        UnitOfWork.Repository<DAL.Office365PublicFolder>().Create(dalObj);
                        // The row is saved before the task is built, so the task below is created
                        // from the saved row's ids, including Office365PublicFolderId.
                        UnitOfWork.CurrentContext.Commit();
                        // Re-reads the domain and organization from the database after the commit
                        // so these tracked entities match what was stored.
                        UnitOfWork.CurrentContext.Entry(exchangeMailDomain).Reload();
                        UnitOfWork.CurrentContext.Entry(org).Reload();

                        #region Create Task and enqueue
                        // Queues the provisioning work; the Exchange-side folder is created by
                        // that task, not by this method.
                        var task = new ExchangePublicFolderOperations().GetAddO365PublicFolderTask(dalObj.OrganizationId, dalObj.ExchangeMailDomainId, dalObj.Office365PublicFolderId);
                        Installer.PerformTask(task);
                        #endregion

                        // The returned DTO is built from the saved entity, so it carries the
                        // stored values and ids rather than the caller's input.
                        publicFolder = Mapper.Map<DAL.Office365PublicFolder, O365PublicFolderDto>(dalObj);
                        publicFolder.SetOperationResult(true);
                    }
                    else
                    {
                        // On allocation failure the caller's DTO is returned with the allocation
                        // result, including its error number, attached.
                        publicFolderDto.SetOperationResult(allocationResult);
                        publicFolder = publicFolderDto;
                    }
                }
                else
                {
                    // A duplicate leaves the database untouched; the failure carries a technical
                    // and a user-facing message that both name the email.
                    publicFolderDto.SetOperationResult("The Office 365 public folder " + publicFolderDto.PublicFolderEmail + " already exists.", user_message: "The Office365 public folder " + publicFolderDto.PublicFolderEmail + " already exists.");
                    publicFolder = publicFolderDto;
                }                
                // Completes the scope on every branch, including the duplicate and
                // allocation-failure paths.
                scope.Complete();
            }
            return publicFolder;
        }

        /// <summary>
        /// Get all public folder details
        /// </summary>
        /// <param name="searchDetails">Request search parameters</param>
        /// <returns></returns>
        public O365PublicFoldersDto GetAllO365PublicFolders(O365PublicFolderSearchDto searchDetails)
        {
            // The list is created up front so an empty page is returned as an empty list, never
            // null.
            O365PublicFoldersDto publicFoldersDto = new O365PublicFoldersDto();
            List<O365PublicFolderDto> lstPublicFoldersDto = new List<O365PublicFolderDto>();
            // A null search object produces a failed result with no query run; RecordsCount then
            // keeps its default value.
            if (searchDetails != null)
            {
                using (var scope = UnitOfWorkScope.CreateScope())
                {
                    int recordsCount;
                    // Filters to one organization; an empty SearchText skips the text filter,
                    // otherwise PublicFolderEmail must contain it as a substring, and a null
                    // DomainId includes every domain. When SortField is set the order string is
                    // the ascending or descending constant, a space and the field, e.g. SortOrder
                    // equal to Constants.ASCENDING with SortField "PublicFolderName" gives
                    // Constants.ORDERBYASCENDING + " PublicFolderName"; any other SortOrder gives
                    // descending, and with no SortField null is passed.
                    List<DAL.Office365PublicFolder> lstPublicFolders = UnitOfWork.Repository<DAL.Office365PublicFolder>().GetAllByPage(x =>
                        (x.OrganizationId == searchDetails.OrganizationId)
                        && (string.IsNullOrEmpty(searchDetails.SearchText) || x.PublicFolderEmail.Contains(searchDetails.SearchText))
                        && ((searchDetails.DomainId == null) || x.ExchangeMailDomainId == searchDetails.DomainId),
                        out recordsCount, searchDetails.PageSize, searchDetails.PageIndex, r => r.PublicFolderEmail,
                        !string.IsNullOrEmpty(searchDetails.SortField) ? (searchDetails.SortOrder == Constants.ASCENDING?Constants.ORDERBYASCENDING:Constants.ORDERBYDESCENDING)  + " " + searchDetails.SortField:null);

                    // Mapping is skipped for an empty page so the pre-created empty list is kept.
                    if (lstPublicFolders.Any())
                    {
                        lstPublicFoldersDto = Mapper.Map<List<DAL.Office365PublicFolder>, List<O365PublicFolderDto>>(lstPublicFolders);
                    }
                    // An empty page is still reported as success; only a null search object is a
                    // failure.
                    publicFoldersDto.SetOperationResult(OperationResult.Ok());
            publicFoldersDto.O365PublicFolders = lstPublicFoldersDto;
            publicFoldersDto.RecordsCount = recordsCount;
            scope.Complete();
                }                
            }
            else
                publicFoldersDto.SetOperationResult(OperationResult.Fail());

            return publicFoldersDto;
        }

        /// <summary>
        /// Get O365 public folder acoount details
        /// </summary>
        /// <param name="publicFolderId">Public folder id</param>
        /// <returns></returns>
        public O365PublicFolderDto GetO365PublicFolderDetails(int publicFolderId)
        {
            O365PublicFolderDto publicFolderDto = null;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                // Looks the folder up by primary key only, with no organization filter.
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x=>x.Office365PublicFolderId == publicFolderId);
                
                if (publicFolder != null)
                {
                    publicFolderDto = Mapper.Map<DAL.Office365PublicFolder, O365PublicFolderDto>(publicFolder);
                    publicFolderDto.SetOperationResult(OperationResult.Ok());
                }
                else
                {
                    // A missing folder yields an empty DTO carrying a RecordNotFound failure
                    // instead of null, so callers always get an object back.
                    publicFolderDto = new O365PublicFolderDto();
                    publicFolderDto.SetOperationResult(OperationResult.Fail("Public Folder Not Found.", user_message: "Public Folder Not Found.", number: (int)TransactionErrorTypes.RecordNotFound));
                }
                
                scope.Complete();
            }
            return publicFolderDto;
        }

        /// <summary>
        /// Returns the accepted-sender list read live from Endpoints.ExchangeServer for the
        /// folder's email and its organization's CrmId; no failure DTO is built, so an unknown id
        /// returns null.
        /// </summary>
        public Models.ExchangeServer.ExchangeRecipientListDto GetPublicFolderAcceptedSenders(int publicFolderId)
        {
            ExchangeRecipientListDto recipientListDto = null;

            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderId);

                if (publicFolder != null)
                {
                    recipientListDto = Endpoints.ExchangeServer.GetPublicFolderAcceptedSenders(publicFolder.PublicFolderEmail, publicFolder.Organization.CrmId);
                }

                scope.Complete();
            }
            return recipientListDto;
        }

        /// <summary>
        /// Posts the whole DTO as JSON to the add-accepted-sender service and maps the HTTP status
        /// to a StatusDto; the database is only read, to confirm the folder id exists.
        /// </summary>
        public Models.Shared.StatusDto AddPublicFolderAcceptedSenders(Models.ExchangeServer.ExchangeRecipientListDto publicFolderDet)
        {
            StatusDto status = null;
            // Starts as InternalServerError so that, when no request is sent, none of the success
            // or failure branches below match.
            HttpStatusCode responseCode = HttpStatusCode.InternalServerError;

            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderDet.PublicFolderId);

                if (publicFolder != null)
                {
                    // The caller's DTO is serialized as given; the folder row only confirms the id
                    // exists.
                    string json = JsonConvert.SerializeObject(publicFolderDet);

                    PostServiceHelper spHelper = new PostServiceHelper(Constants.ADD_PUBLIC_FOLDER_ACCEPTED_SENDER);
                    responseCode = spHelper.Execute(json);
                }
                else
                    status = new StatusDto(false);

                scope.Complete();
            }
            // The status == null tests keep the not-found StatusDto(false) from being replaced.
            // 200 gives success, 206 gives success with a partial message, and any other code
            // except 500 gives failure; when the folder exists and the service answers 500, no
            // branch matches and null is returned.
            if (responseCode == System.Net.HttpStatusCode.OK && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Added public folder accepted sender(s) successfully."
                };
            }
            else if (responseCode == System.Net.HttpStatusCode.PartialContent && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Some public folder accepted sender(s) could not be added successfully."
                };
            }
            else if (responseCode != System.Net.HttpStatusCode.InternalServerError && status == null)
            {
                status = new StatusDto()
                {
                    Success = false,
                    Message = "Adding public folder accepted sender(s) failed."
                };
            }

            return status;
        }

        /// <summary>
        /// Same flow as AddPublicFolderAcceptedSenders against the remove-accepted-sender service,
        /// but with no not-found branch: an unknown id keeps responseCode at 500 and status null,
        /// so null is returned.
        /// </summary>
        public Models.Shared.StatusDto RemovePublicFolderAcceptedSenders(Models.ExchangeServer.ExchangeRecipientListDto publicFolderDet)
        {
            StatusDto status = null;
            HttpStatusCode responseCode = HttpStatusCode.InternalServerError;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderDet.PublicFolderId);

                if (publicFolder != null)
                {
                    string json = JsonConvert.SerializeObject(publicFolderDet);

                    PostServiceHelper spHelper = new PostServiceHelper(Constants.REMOVE_PUBLIC_FOLDER_ACCEPTED_SENDER);
                    responseCode = spHelper.Execute(json);
                }
                scope.Complete();
            }

            // A 206 answer still counts as Success = true, with a message saying only some senders
            // were removed.
            if (responseCode == System.Net.HttpStatusCode.OK && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Removed public folder accepted sender(s) successfully."
                };
            }
            else if (responseCode == System.Net.HttpStatusCode.PartialContent && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Some public folder accepted sender(s) could not be removed successfully."
                };
            }
            else if (responseCode != System.Net.HttpStatusCode.InternalServerError && status == null)
            {
                status = new StatusDto()
                {
                    Success = false,
                    Message = "Removing public folder accepted sender(s) failed."
                };
            }

            return status;
        }

        /// <summary>
        /// Same lookup as GetPublicFolderAcceptedSenders, reading the rejected-sender list instead;
        /// returns null when the id is unknown.
        /// </summary>
        public Models.ExchangeServer.ExchangeRecipientListDto GetPublicFolderRejectedSenders(int publicFolderId)
        {
            ExchangeRecipientListDto recipientListDto = null;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderId);
                if (publicFolder != null)
                {
                    recipientListDto = Endpoints.ExchangeServer.GetPublicFolderRejectedSenders(publicFolder.PublicFolderEmail, publicFolder.Organization.CrmId);
                }

                scope.Complete();
            }
            return recipientListDto;
        }

        /// <summary>
        /// Mirrors AddPublicFolderAcceptedSenders for rejected senders: an unknown id gives
        /// StatusDto(false), a 500 answer gives null, 200 and 206 give success and other codes give
        /// failure.
        /// </summary>
        public Models.Shared.StatusDto AddPublicFolderRejectedSenders(Models.ExchangeServer.ExchangeRecipientListDto publicFolderDet)
        {
            StatusDto status = null;
            HttpStatusCode responseCode = HttpStatusCode.InternalServerError;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderDet.PublicFolderId);

                if (publicFolder != null)
                {
                    string json = JsonConvert.SerializeObject(publicFolderDet);

                    PostServiceHelper spHelper = new PostServiceHelper(Constants.ADD_PUBLIC_FOLDER_REJECTED_SENDER);
                    responseCode = spHelper.Execute(json);
                }
                else
                    status = new StatusDto(false);

                scope.Complete();
            }

            if (responseCode == System.Net.HttpStatusCode.OK && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Added public folder rejected sender(s) successfully."
                };
            }
            else if (responseCode == System.Net.HttpStatusCode.PartialContent && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Some public folder rejected sender(s) could not be added successfully."
                };
            }
            else if (responseCode != System.Net.HttpStatusCode.InternalServerError && status == null)
            {
                status = new StatusDto()
                {
                    Success = false,
                    Message = "Adding public folder rejected sender(s) failed."
                };
            }

            return status;
        }

        /// <summary>
        /// Mirrors RemovePublicFolderAcceptedSenders for rejected senders; an unknown id and a 500
        /// answer both return null.
        /// </summary>
        public Models.Shared.StatusDto RemovePublicFolderRejectedSenders(Models.ExchangeServer.ExchangeRecipientListDto publicFolderDet)
        {
            StatusDto status = null;
            HttpStatusCode responseCode = HttpStatusCode.InternalServerError;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderDet.PublicFolderId);

                if (publicFolder != null)
                {
                    string json = JsonConvert.SerializeObject(publicFolderDet);

                    PostServiceHelper spHelper = new PostServiceHelper(Constants.REMOVE_PUBLIC_FOLDER_REJECTED_SENDER);
                    responseCode = spHelper.Execute(json);
                }
                scope.Complete();
            }

            if (responseCode == System.Net.HttpStatusCode.OK && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Removed public folder rejected sender(s) successfully."
                };
            }
            else if (responseCode == System.Net.HttpStatusCode.PartialContent && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Some public folder rejected sender(s) could not be removed successfully."
                };
            }
            else if (responseCode != System.Net.HttpStatusCode.InternalServerError && status == null)
            {
                status = new StatusDto()
                {
                    Success = false,
                    Message = "Removing public folder rejected sender(s) failed."
                };
            }
            return status;
        }

        /// <summary>
        /// Unlike the sender lookups, the Exchange call is keyed by the folder name and its mail
        /// domain name plus the organization CrmId, not by the folder email; an unknown id returns
        /// null.
        /// </summary>
        public Models.ExchangeServer.RecipientEmailAddressesDto GetPublicFolderEmailAddresses(int publicFolderId)
        {
            RecipientEmailAddressesDto recipientEmailAddressDto = null;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderId);

                if (publicFolder != null)
                {
                    recipientEmailAddressDto = Endpoints.ExchangeServer.GetPublicFolderEmailAddresses(publicFolder.PublicFolderName, 
                                                        publicFolder.ExchangeMailDomain.DomainName ,publicFolder.Organization.CrmId);
                }

                scope.Complete();
            }
            return recipientEmailAddressDto;
        }

        /// <summary>
        /// Posts the address request as JSON. Only 200 counts as success and there is no
        /// partial-result branch, so a 206 is reported as failure; an unknown id or a 500 answer
        /// returns null.
        /// </summary>
        public Models.Shared.StatusDto AddPublicFolderEmailAddress(Models.ExchangeServer.AddRecipientEmailAddressDto publicFolderDet)
        {
            StatusDto status = null;
            HttpStatusCode responseCode = HttpStatusCode.InternalServerError;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderDet.Office365PublicFolderId);

                if (publicFolder != null)
                {
                    string json = JsonConvert.SerializeObject(publicFolderDet);

                    PostServiceHelper spHelper = new PostServiceHelper(Constants.ADD_PUBLIC_FOLDER_EMAIL_ADDRESS);
                    responseCode = spHelper.Execute(json);
                }

                scope.Complete();
            }

            if (responseCode == System.Net.HttpStatusCode.OK && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Added public folder email address successfully."
                };
            }
            else if (responseCode != System.Net.HttpStatusCode.InternalServerError && status == null)
            {
                status = new StatusDto()
                {
                    Success = false,
                    Message = "Adding public folder email address failed."
                };
            }

            return status;
        }

        /// <summary>
        /// Same handling as AddPublicFolderEmailAddress against the delete service: 200 succeeds,
        /// any code except 500 fails, and an unknown id or a 500 answer returns null.
        /// </summary>
        public Models.Shared.StatusDto DeletePublicFolderEmailAddress(Models.ExchangeServer.DeleteRecipientEmailAddressDto publicFolderDet)
        {
            StatusDto status = null;
            HttpStatusCode responseCode = HttpStatusCode.InternalServerError;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderDet.Office365PublicFolderId);

                if (publicFolder != null)
                {
                    string json = JsonConvert.SerializeObject(publicFolderDet);

                    PostServiceHelper spHelper = new PostServiceHelper(Constants.DELETE_PUBLIC_FOLDER_EMAIL_ADDRESS);
                    responseCode = spHelper.Execute(json);
                }

                scope.Complete();
            }

            if (responseCode == System.Net.HttpStatusCode.OK && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Deleted public folder email address successfully."
                };
            }
            else if (responseCode != System.Net.HttpStatusCode.InternalServerError && status == null)
            {
                status = new StatusDto()
                {
                    Success = false,
                    Message = "Deleting public folder email address failed."
                };
            }
            return status;
        }

        /// <summary>
        /// Reads the folder's client permission users live from Endpoints.ExchangeServer by folder
        /// email and organization CrmId; returns null for an unknown id.
        /// </summary>
        public O365PFUsersListDto GetPublicFolderClientPermission(int publicFolderId)
        {
            O365PFUsersListDto usersListDto = null;

            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderId);

                if (publicFolder != null)
                {
                    usersListDto = Endpoints.ExchangeServer.GetPublicFolderClientPermission(publicFolder.PublicFolderEmail, publicFolder.Organization.CrmId);
                }
                scope.Complete();
            }
            return usersListDto;
        }

        /// <summary>
        /// Posts the permission change as JSON to the update service; 200 gives success, any other
        /// code except 500 gives failure, and an unknown id or a 500 answer returns null.
        /// </summary>
        public Models.Shared.StatusDto UpdatePublicFolderClientPermission(Models.Exchange.UpdatePFClientPermission publicFolderDet)
        {
            StatusDto status = null;
            HttpStatusCode responseCode = HttpStatusCode.InternalServerError;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderDet.Office365PublicFolderId);

                if (publicFolder != null)
                {
                    string json = JsonConvert.SerializeObject(publicFolderDet);
                    PostServiceHelper spHelper = new PostServiceHelper(Constants.UPDATE_PUBLIC_FOLDER_CLIENT_PERMISSION);
                    responseCode = spHelper.Execute(json);
                }

                scope.Complete();
            }

            if (responseCode == System.Net.HttpStatusCode.OK && status == null)
            {
                status = new StatusDto()
                {
                    Success = true,
                    Message = "Updated public folder client permission successfully."
                };
            }
            else if (responseCode != System.Net.HttpStatusCode.InternalServerError && status == null)
            {
                status = new StatusDto()
                {
                    Success = false,
                    Message = "Updating public folder client permission failed."
                };
            }

            return status;
        }

        /// <summary>
        /// Writes the general properties onto the stored folder, queues an update task, then
        /// commits. The folder is found by organization, PublicFolderName and the lowercased domain
        /// from PublicFolderEmail, not by id.
        /// </summary>
        public Models.Shared.StatusDto UpdatePublicFolderSettings(Models.Office365.O365PublicFolderGeneralPropertiesDto publicFolderProp)
        {
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                // Same domain extraction as in AddO365PublicFolder; PublicFolderEmail must contain
                // an '@'.
                string domainName = publicFolderProp.PublicFolderEmail.Split('@')[1].ToLower();
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.OrganizationId == publicFolderProp.OrganizationId
                    && x.PublicFolderName == publicFolderProp.PublicFolderName && x.ExchangeMailDomain.DomainName == domainName);
                if (publicFolder != null)
                {
                    publicFolder.AddressBookHidden = publicFolderProp.IsAddressBookHidden;


                    // Descriptions longer than 256 characters are cut to the first 256, so a
                    // 300-character text keeps characters 0 to 255. The caller's DTO is changed in
                    // place as well as the entity.
                    if(publicFolderProp.FolderDescription != null && publicFolderProp.FolderDescription.Length >256)
                        publicFolderProp.FolderDescription = publicFolderProp.FolderDescription.Substring(0, 256);
                    publicFolder.FolderDescription = publicFolderProp.FolderDescription;
                    publicFolder.FolderDisplayName = publicFolderProp.FolderDisplayName;
                    publicFolder.DisplayName = publicFolderProp.DisplayName;

                    if (publicFolderProp.ContactEmail != null)
                    {
                        publicFolder.ContactEmail = !String.IsNullOrWhiteSpace(publicFolderProp.ContactEmail) ? publicFolderProp.ContactEmail.Trim() : null;
                    }
                    else
                    {
                        publicFolder.ContactEmail = null;
                    }


                    // Comments follow the same rule: null or blank becomes null, anything else is
                    // trimmed before saving.
                    if (publicFolderProp.Comments != null)
                    {
                        publicFolder.Comments = !String.IsNullOrWhiteSpace(publicFolderProp.Comments) ? publicFolderProp.Comments.Trim() : null;
                    }
                    else
                    {
                        publicFolder.Comments = null;
                    }

                    #region Create Task and enqueue
                    // The task refers to the folder only by its organization, domain and folder
                    // ids.
                    var task = new ExchangePublicFolderOperations().GetUpdateO365PublicFolderTask(publicFolder.OrganizationId, publicFolder.ExchangeMailDomainId, publicFolder.Office365PublicFolderId);
                    Installer.PerformTask(task);

                    #endregion
                    // Saves the property changes made to the tracked entity above, after the task
                    // has been queued.
                    UnitOfWork.CurrentContext.Commit();

                    publicFolderProp.SetOperationResult(OperationResult.Ok());
                }
                else
                    publicFolderProp.SetOperationResult(OperationResult.Fail("Public Folder Not Found.", user_message: "Public Folder Not Found.", number: (int)TransactionErrorTypes.RecordNotFound));

                scope.Complete();
            }
            // The outcome travels on the DTO's OperationResult, which is what this method returns
            // as its StatusDto.
            return publicFolderProp.OperationResult;
        }

        /// <summary>
        /// Copies the stored general properties into a new DTO field by field; an unknown id
        /// returns a DTO built around a RecordNotFound failure.
        /// </summary>
        public Models.Office365.O365PublicFolderGeneralPropertiesDto GetPublicFolderSettings(int publicFolderId)
        {
            O365PublicFolderGeneralPropertiesDto publicFolderProp = null;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderId);

                if (publicFolder != null)
                {
                    publicFolderProp = new O365PublicFolderGeneralPropertiesDto()
                    {
                        OrganizationId = publicFolder.OrganizationId,
                        PublicFolderName = publicFolder.PublicFolderName,
                        PublicFolderEmail = publicFolder.PublicFolderEmail,
                        IsAddressBookHidden = publicFolder.AddressBookHidden,
                        FolderDescription = publicFolder.FolderDescription,
                        FolderDisplayName = publicFolder.FolderDisplayName,
                        DisplayName = publicFolder.DisplayName,
                        ContactEmail = publicFolder.ContactEmail,
                        Comments = publicFolder.Comments
                    };
                    publicFolderProp.SetOperationResult(OperationResult.Ok());
                }
                else
                    publicFolderProp = new O365PublicFolderGeneralPropertiesDto(OperationResult.Fail("Public Folder Not Found.", user_message: "Public Folder Not Found.", number: (int)TransactionErrorTypes.RecordNotFound));

                scope.Complete();
            }
            return publicFolderProp;
        }

        /// <summary>
        /// Copies size limits, quota actions and sender restrictions onto the folder found by
        /// organization, name and domain, then queues an update task; the lookup and the not-found
        /// result match UpdatePublicFolderSettings.
        /// </summary>
        public Models.Shared.StatusDto UpdatePublicFolderMailSettings(Models.Office365.O365PublicFolderAdvancedPropertiesDto publicFolderProp)
        {
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                string domainName = publicFolderProp.PublicFolderEmail.Split('@')[1].ToLower();
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.OrganizationId == publicFolderProp.OrganizationId
                    && x.PublicFolderName == publicFolderProp.PublicFolderName && x.ExchangeMailDomain.DomainName == domainName);
                if (publicFolder != null)
                {
                    publicFolder.MaxItemSize = publicFolderProp.MaxItemSize;
                    // The entity's ProhibitPostQuote takes the DTO's ProhibitPostQuota;
                    // GetPublicFolderMailSettings maps the same pair back the other way.
                    publicFolder.ProhibitPostQuote = publicFolderProp.ProhibitPostQuota;
                    publicFolder.ProhibitPostQuotaAction = publicFolderProp.ProhibitPostQuotaAction;
                    publicFolder.MaxReceiveSize = publicFolderProp.MaxReceiveMessageSize;
                    publicFolder.MaxReceiveAction = publicFolderProp.MaxReceiveMessageSizeAction;
                    publicFolder.RequireSenderAuthenticationEnabled = publicFolderProp.IsRequireSenderAuthenticationEnabled;
                    publicFolder.AcceptMessagesOnlyFromSenderOrMembers = publicFolderProp.IsAcceptMessagesOnlyFromSenderOrMembers;
                    publicFolder.RejectMessagesFromSenderOrMembers = publicFolderProp.IsRejectMessagesFromSenderOrMembers;

                    #region Create Task and enqueue
                    var task = new ExchangePublicFolderOperations().GetUpdateO365PublicFolderTask(publicFolder.OrganizationId, publicFolder.ExchangeMailDomainId, publicFolder.Office365PublicFolderId);
                    Installer.PerformTask(task);

                    #endregion

                    publicFolderProp.SetOperationResult(OperationResult.Ok());
                }
                else
                    publicFolderProp.SetOperationResult(OperationResult.Fail("Public Folder Not Found.", user_message: "Public Folder Not Found.", number: (int)TransactionErrorTypes.RecordNotFound));

                scope.Complete();
            }
            return publicFolderProp.OperationResult;
        }

        /// <summary>
        /// Builds the advanced-properties DTO from the stored folder, the reverse of the
        /// assignments in UpdatePublicFolderMailSettings; an unknown id gives a RecordNotFound
        /// failure DTO.
        /// </summary>
        public Models.Office365.O365PublicFolderAdvancedPropertiesDto GetPublicFolderMailSettings(int publicFolderId)
        {
            O365PublicFolderAdvancedPropertiesDto user = null;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderId);

                if (publicFolder != null)
                {
                    user = new O365PublicFolderAdvancedPropertiesDto()
                    {
                        OrganizationId = publicFolder.OrganizationId,
                        PublicFolderName = publicFolder.PublicFolderName,
                        PublicFolderEmail = publicFolder.PublicFolderEmail,
                        MaxItemSize = publicFolder.MaxItemSize,
                        ProhibitPostQuota = publicFolder.ProhibitPostQuote,
                        ProhibitPostQuotaAction = publicFolder.ProhibitPostQuotaAction,
                        MaxReceiveMessageSize = publicFolder.MaxReceiveSize,
                        MaxReceiveMessageSizeAction = publicFolder.MaxReceiveAction,
                        IsRequireSenderAuthenticationEnabled = publicFolder.RequireSenderAuthenticationEnabled,
                        IsRejectMessagesFromSenderOrMembers = publicFolder.RejectMessagesFromSenderOrMembers,
                        IsAcceptMessagesOnlyFromSenderOrMembers = publicFolder.AcceptMessagesOnlyFromSenderOrMembers
                    };
                    user.SetOperationResult(OperationResult.Ok());
                }
                else
                    user = new O365PublicFolderAdvancedPropertiesDto(OperationResult.Fail("Public Folder Not Found.", user_message: "Public Folder Not Found.", number: (int)TransactionErrorTypes.RecordNotFound));

                scope.Complete();
            }
            return user;
        }

        /// <summary>
        /// Returns the stored forwarding address and status for the folder; an unknown id gives a
        /// DTO built around a RecordNotFound failure.
        /// </summary>
        public Models.Office365.O365PublicFolderForwardingDto GetPublicFolderForwardingAddresses(int publicFolderId)
        {
            O365PublicFolderForwardingDto pubFolderForwardingDto = null;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == publicFolderId);

                if (publicFolder != null)
                {
                    pubFolderForwardingDto = new O365PublicFolderForwardingDto()
                    {
                        OrganizationId = publicFolder.OrganizationId,
                        PublicFolderName = publicFolder.PublicFolderName,
                        PublicFolderEmail = publicFolder.PublicFolderEmail,
                        ForwardToAddress = publicFolder.ForwardToAddress
                    };

                    // Forwarding status is stored as text; only exactly "1" maps to 1, and any
                    // other value, null included, maps to 0.
                    if (publicFolder.ForwardingStatus == "1")
                    {
                        pubFolderForwardingDto.ForwardingStatus = 1;
                    }
                    else
                    {
                        pubFolderForwardingDto.ForwardingStatus = 0;
                    }
                    pubFolderForwardingDto.SetOperationResult(OperationResult.Ok());
                }
                else
                    pubFolderForwardingDto = new O365PublicFolderForwardingDto(OperationResult.Fail("Public Folder Not Found.", user_message: "Public Folder Not Found.", number: (int)TransactionErrorTypes.RecordNotFound));

                scope.Complete();
            }
            return pubFolderForwardingDto;
        }

        public Models.Shared.StatusDto UpdatePublicFolderForwardingAddresses(Models.Office365.O365PublicFolderForwardingDto publicFolderForwardingDto)
        {
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                string domainName = publicFolderForwardingDto.PublicFolderEmail.Split('@')[1].ToLower();
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.OrganizationId == publicFolderForwardingDto.OrganizationId
                    && x.PublicFolderName == publicFolderForwardingDto.PublicFolderName && x.ExchangeMailDomain.DomainName == domainName);
                if (publicFolder != null)
                {
                    // Only 1 and 0 are handled: 1 stores the forward address, 0 clears it. Any
                    // other value leaves both fields unchanged, yet the update task is still
                    // queued and success is reported.
                    if (publicFolderForwardingDto.ForwardingStatus == 1)
                    {
                        publicFolder.ForwardToAddress = publicFolderForwardingDto.ForwardToAddress;
                        // Converts the numeric status to its text form, so 1 becomes "1", the
                        // value GetPublicFolderForwardingAddresses compares against.
                        publicFolder.ForwardingStatus = Convert.ToString(Convert.ToInt32(publicFolderForwardingDto.ForwardingStatus));
                    }
                    else if (publicFolderForwardingDto.ForwardingStatus == 0)
                    {
                        publicFolder.ForwardToAddress = null;
                        publicFolder.ForwardingStatus = Convert.ToString(Convert.ToInt32(publicFolderForwardingDto.ForwardingStatus));
                    }
                    #region Create Task and enqueue
                    var task = new ExchangePublicFolderOperations().GetUpdateO365PublicFolderTask(publicFolder.OrganizationId, publicFolder.ExchangeMailDomainId, publicFolder.Office365PublicFolderId);
                    Installer.PerformTask(task);
                    #endregion

                    publicFolderForwardingDto.SetOperationResult(OperationResult.Ok());
                }
                else
                    publicFolderForwardingDto.SetOperationResult(OperationResult.Fail("Public Folder Not Found.", user_message: "Public Folder Not Found.", number: (int)TransactionErrorTypes.RecordNotFound));

                scope.Complete();
            }
            return publicFolderForwardingDto.OperationResult;
        }

        /// <summary>
        /// Allocates one Office 365 public folder from the domain's subscription and, if that
        /// succeeds, queues the enable task. The id must name an existing folder and its domain
        /// must have an Office365SubscriptionId, because both are used without checks and .Value on
        /// an empty nullable throws InvalidOperationException.
        /// </summary>
        public Models.Shared.StatusDto MailEnablePublicFolder(Models.Office365.O365PublicFolderEnableDisableDto enableDisableDto)
        {
            OperationResult statusDto;

            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == enableDisableDto.PublicFolderId);
                // Finds the organization through the folder's mail domain row, which then builds
                // the subscription manager.
                var orgId = UnitOfWork.Repository<DAL.ExchangeMailDomain>().FirstOrDefault(x => x.ExchangeMailDomainId == publicFolder.ExchangeMailDomainId).OrganizationId;

                var subscriptionManager = new OrganizationSubscriptionManager(GetOrganization(orgId), LoadedSubscriptions);
                var allocationResult = subscriptionManager.AllocateOffice365PublicFolderForDomain(publicFolder.ExchangeMailDomain.Office365SubscriptionId.Value);

                if (allocationResult.Success)
                {
                    #region Create Task and enqueue
                    var task = new ExchangePublicFolderOperations().GetEnablePublicFolderTask(publicFolder.OrganizationId, publicFolder.ExchangeMailDomainId, publicFolder.Office365PublicFolderId);
                    Installer.PerformTask(task);
                    #endregion

                    // Complete is called before the early return, because returning from inside
                    // the using block skips the later Complete.
                    scope.Complete();
                    return new StatusDto() { Success = true, Message = "Mail enabled successfully" };
                }
                else
                    statusDto = allocationResult;

                scope.Complete();
            }

            // On allocation failure no task is queued and the subscription manager's result is
            // wrapped in a StatusDto.
            return new StatusDto(statusDto);
        }

        public Models.Shared.StatusDto MailDisablePublicFolder(Models.Office365.O365PublicFolderEnableDisableDto enableDisableDto)
        {
            StatusDto status = null;

            return status ?? new StatusDto(true);
        }

        /// <summary>
        /// Releases the folder's license from the domain's subscription and, if that succeeds,
        /// queues the delete task. The row itself is not removed here, hence the "Delete pending"
        /// message; the folder and its domain's subscription id must exist, as both are used
        /// without checks.
        /// </summary>
        public Models.Shared.StatusDto DeletePublicFolder(Models.Office365.O365PublicFolderDeleteDto deleteDto)
        {
            OperationResult statusDto;
            using (var scope = UnitOfWorkScope.CreateScope())
            {
                var publicFolder = UnitOfWork.Repository<DAL.Office365PublicFolder>().FirstOrDefault(x => x.Office365PublicFolderId == deleteDto.PublicFolderId);

                // Reads the organization through the folder's mail domain navigation, where
                // MailEnablePublicFolder runs a separate query for it.
                var orgId = publicFolder.ExchangeMailDomain.OrganizationId;
                var subscriptionManager = new OrganizationSubscriptionManager(GetOrganization(orgId), LoadedSubscriptions);
                var releaseResult = subscriptionManager.ReleaseOffice365PublicFolderfromDomain(publicFolder.ExchangeMailDomain.Office365SubscriptionId.Value);

                if (releaseResult.Success)
                {
                    #region Create Task and enqueue
                    var task = new ExchangePublicFolderOperations().GetDeleteO365PublicFolderTask(publicFolder.OrganizationId, publicFolder.ExchangeMailDomainId, publicFolder.Office365PublicFolderId);
                    Installer.PerformTask(task);
                    #endregion

                    // As in MailEnablePublicFolder, the scope is completed before returning from
                    // inside the using block.
                    scope.Complete();
                    return new StatusDto() { Success = true, Message = "Delete pending successfully" };
                }
                // A failed release queues no task, and its result is returned as the status.
                statusDto = releaseResult;

                scope.Complete();
            }

            return new StatusDto(statusDto);
        }
    }
}
