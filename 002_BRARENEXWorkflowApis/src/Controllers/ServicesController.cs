using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Configuration;
using System.Web.Http;
#pragma warning disable 1591

namespace BRARENEX.Workflow.Apis.Controllers
{
	[RoutePrefix("services")]
	[ValidateRights]
	public class ServicesController : BaseController
	{
		#region fields

		private readonly IServersTransaction _serversTransaction;
		private readonly IUserServicesTransaction _userServicesTransaction;
		private readonly IVirtualizationServicesTransaction _virtualizationServicesTransaction;
		private readonly IEmailServicesTransaction _emailServicesTransaction;
		private readonly IBillingServicesTransaction _billingServicesTransaction;
		private readonly IDiskBandwidthServicesTransaction _diskBandwidthServicesTransaction;
		private readonly IErrorLogTransaction _errorLogTransaction;
		private readonly IServerInfoTransaction _serverInfoTransaction;
		private readonly IHostMessagesServicesTransaction _hostMessageServicesTransaction;
		private readonly IExchangeServicesTransaction _exchangeServicesTransaction;
		private readonly ISkypeServicesTransaction _SkypeServicesTransaction;
		private readonly ISharePointServiceTransaction _SharePointServiceTransaction;
		private readonly IOffice365ServicesTransaction _O365ServicesTransaction;
		private readonly IMailDomainTransaction _MailDomainTransaction;
		private readonly ILogRotationTransaction _logRotationTransaction;
		private readonly IDatabasesTransaction _databasesTransaction;
		private readonly IVirtualizationServerTransaction _virtualizationServerTransaction;
		private readonly IWebsitesTransaction _websitesTransaction;
		private readonly IRbxBackupTransaction _rbxBackupTransaction;
		private readonly IAzureVirtualMachinesTransaction _azureVmTransaction;
		private readonly IUserTransaction _user;
		private readonly IHcConfigurationsTransaction _hcConfigurationsTransection;
		private readonly IThirdPartyAppTransaction _thirdPartyAppTransaction;
		private readonly INotificationTransaction _notificationTransaction;
		private readonly IOrganizationTransaction _orgTransaction;

		#endregion

		#region constructors

		public ServicesController(IServersTransaction serversTransaction, IUserServicesTransaction userservicesTransaction, IVirtualizationServicesTransaction virtualizationservicesTransaction, IEmailServicesTransaction emailservicesTransaction, IBillingServicesTransaction billingservicesTransaction, IDiskBandwidthServicesTransaction diskBandwidthservicesTransaction, IErrorLogTransaction errorLogTransaction, IServerInfoTransaction serverInfoTransaction, IHostMessagesServicesTransaction hostMessagesServicesTransaction, IExchangeServicesTransaction mailboxServiceTransaction, IMailDomainTransaction mailDomainsTransaction, ILogRotationTransaction logRotationTransaction, IDatabasesTransaction databasesTransaction, IVirtualizationServerTransaction virtualizationServerTransaction, IWebsitesTransaction websiteTransaction, IRbxBackupTransaction rbxBackupTransaction, IOffice365ServicesTransaction o365ServiceTransaction, ISkypeServicesTransaction skypeServiceTransaction, IAzureVirtualMachinesTransaction azureVmTransaction, ISharePointServiceTransaction sharePointServiceTransaction, IUserTransaction userTransaction, IHcConfigurationsTransaction hcConfigurationsTransection, IThirdPartyAppTransaction thirdPartyAppTransaction, INotificationTransaction notificationTransaction, IOrganizationTransaction orgTransaction)
		{
			_serversTransaction = serversTransaction;
			_userServicesTransaction = userservicesTransaction;
			_virtualizationServicesTransaction = virtualizationservicesTransaction;
			_emailServicesTransaction = emailservicesTransaction;
			_billingServicesTransaction = billingservicesTransaction;
			_diskBandwidthServicesTransaction = diskBandwidthservicesTransaction;
			_errorLogTransaction = errorLogTransaction;
			_serverInfoTransaction = serverInfoTransaction;
			_hostMessageServicesTransaction = hostMessagesServicesTransaction;
			_exchangeServicesTransaction = mailboxServiceTransaction;
			_SkypeServicesTransaction = skypeServiceTransaction;
			_SharePointServiceTransaction = sharePointServiceTransaction;
			_O365ServicesTransaction = o365ServiceTransaction;
			_MailDomainTransaction = mailDomainsTransaction;
			_logRotationTransaction = logRotationTransaction;
			_databasesTransaction = databasesTransaction;
			_virtualizationServerTransaction = virtualizationServerTransaction;
			_websitesTransaction = websiteTransaction;
			_rbxBackupTransaction = rbxBackupTransaction;
			_azureVmTransaction = azureVmTransaction;
			_user = userTransaction;
			_hcConfigurationsTransection = hcConfigurationsTransection;
			_thirdPartyAppTransaction = thirdPartyAppTransaction;
			_notificationTransaction = notificationTransaction;
			_orgTransaction = orgTransaction;
		}
		#endregion

		/// <summary>
		/// Ideally the virtualization environment and resource settigns sync should be separate and independent and -
		/// not depend on the virtual servers or even pool servers for that matter. However, since we don't see a need to
		/// explicitly sync this from an API, this will be a by product of the VMs sync.
		/// </summary>
		/// <returns></returns>
		[Route("vm-sync-resources")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage SyncVmResources()
		{
			// Resource sync runs from the shown code alone: fetch the VMs, log the operation
			// start, load their service usage rows, update them per VM, save once, then log
			// completion.
			var vms = _serversTransaction.GetVmsForResourceSync();
			var vmIds = vms.Select(a => a.Id).ToList();
			// Fixed job id for the VM resource sync operation log; the same value is passed to
			// both the start and the completion log calls, so they must stay equal.
			var jobId = 1000000;
			// Passing null as the last argument opens a new operation log entry; its
			// OperationDetailId is kept so the completion call closes this same entry.
			var startedDetails = _virtualizationServicesTransaction.VmResourcesOpLog(vmIds, jobId, DateTime.UtcNow, null);
			// Usage rows for every selected VM are loaded in one call and updated in memory;
			// nothing is written until SetServicesResourceUsage after the loop.
			var services = _serversTransaction.GetServicesResourceUsage(vmIds);

			foreach (var vm in vms)
			{
				// One VirtualizationManager per VM, disposed at the end of each iteration so a
				// failure on one VM does not leak its connection into the next.
				using (var vmM = new VirtualizationManager(vm.Id))
				{
					// A failure for one VM is logged under that VM's id and the loop goes on; rows
					// already updated for that VM keep their new values and are still saved.
					try
					{
						// Only rows belonging to this VM are refreshed, in ascending Id order;
						// memory and processor count are read per service id.
						services.Where(a => a.ServerId == vm.Id).OrderBy(a => a.Id).ToList().ForEach(a =>
						{
							a.MemorySize = vmM.GetMemory(a.Id, false);
							a.ProcessorCount = vmM.GetProcessorCount(a.Id, false);
						});
					}
					catch (Exception ex)
					{
						_errorLogTransaction.LogError(ex, vm.Id, null, null, "SyncVmResources");
					}
				}
			}
			// Runs even when some VMs failed, so successful updates are saved together with
			// untouched rows for the failed ones.
			_serversTransaction.SetServicesResourceUsage(services);
			// Passing the OperationDetailId from the start entry marks that same log entry as
			// finished.
			_virtualizationServicesTransaction.VmResourcesOpLog(vmIds, jobId, DateTime.UtcNow, startedDetails.OperationDetailId);
			return OperationResponse(ControllerActionKeys.UpdateResources);
		}

		/// <summary>
		/// Create Virtual Machine
		/// </summary>
		/// <param name="provisioningserverid"> Unique Id of the Pool Server where it is decided that the Virtual should be created</param>
		/// <returns>Operation Response</returns>

		[Route("creatvm/{provisioningserverid:int:min(0)}")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage VirtualizationOperations(int provisioningserverid)
		{
			EmailDto emailDetail;
			HostMessageDto vmCreationfailMsg = null;
			// A config value of zero or less skips loading the failure message; vmCreationfailMsg
			// then stays null and both failure paths skip the failure email.
			var serverMessageId = Convert.ToInt32(ConfigurationManager.GetWebConfigValue("VmCreationFailMsgSrvId"));
			if (serverMessageId > 0)
			{
				vmCreationfailMsg = _hostMessageServicesTransaction.GetServerMessageById(serverMessageId);
			}
			// Fixed job id for VM creation; it must match the one used when the operation log is
			// closed in the finally block.
			var jobId = 1000009;
			// Opens the operation log entry for this provisioning server; it is only closed when
			// no machines were created.
			var operationDetails = _virtualizationServicesTransaction.VmResourcesOpLog(
				new List<int> { provisioningserverid },
				jobId, DateTime.UtcNow, null);
			var isAcknowledge = false;
			string archiveMailsId = WebConfigurationManager.AppSettings["Office365ArchiveMailingList"];
			// The machines to build come from this call, not from provisioningserverid; null means
			// nothing to do and leads to acknowledging the operation.
			var virtualMachinesCreatedForServer = _virtualizationServicesTransaction.CreateVirtualMachinesForService();
			try
			{
				if (virtualMachinesCreatedForServer != null)
				{
					//Create instance and add user to the specified Organization group.
					var orgMapper = new Office365Transaction();
					try
					{
						//Add User to the specified Group.
						if (virtualMachinesCreatedForServer.Any(vmCreated => vmCreated.AdOrganizationalUnit == "_New_"
																		 && vmCreated.AdOrganizationalUnit != "null"))
						{
							// A mapping failure is caught and logged on its own so it never stops
							// the machines from being created.
							bool success = orgMapper.MapUserAndOrgIdToGroup(virtualMachinesCreatedForServer, null, archiveMailsId);
						}
					}
					catch (Exception ex)
					{
						_errorLogTransaction.LogError(ex, virtualMachinesCreatedForServer, null,
							"Error while mapping User and Org to group :Note - Not Mapped due to Error in" +
							"PowerShell while Creating User/Group");
					}

					foreach (var serverDetail in virtualMachinesCreatedForServer)
					{
						// Each server is marked as started before its own creation attempt, so it
						// stays marked even if that attempt throws.
						_azureVmTransaction.MarkServersAsStarted(new List<int> { serverDetail.Id });
						try
						{
							// Bare-metal entries delete the virtual machine through the
							// provisioning server and then remove the server row, saving it right
							// away.
							if (serverDetail.ServerCategoryType == ServerCategoryType.BareMetal)
							{
								var virtualMachines = new VirtualizationManager(provisioningserverid);
								virtualMachines.DeleteVirtualMachine(serverDetail.Id);
								_entity.Servers.Remove(Mapper.Map<BRARENEX.Workflow.Apis.Data.Server>(serverDetail));
								_entity.SaveChanges();
							}
							else if (serverDetail.ServerCategoryType == ServerCategoryType.AzureVirtualMachine)
							{
								// Azure creation is finished by copying the server's fields into
								// an AzureCreationResult; the casts need AzureVmAllocationToId and
								// AzureVmStorageTypeId to hold valid enum values.
								var status = _azureVmTransaction.CompleteCreationJob(serverDetail.Id,
									serverDetail.StorageHost, new AzureCreationResult
									{
										SubnetId = serverDetail.CidrSubnetRange,
										TenantId = serverDetail.VSDirectoryName,
										IPv4Address = serverDetail.IPv4Address,
										AzureVmName = serverDetail.Name,
										AzureVmAllocationType = (AzureVmAllocationType)serverDetail.AzureVmAllocationToId,
										AzureVmDiskStorage = (AzureVmDiskStorage)serverDetail.AzureVmStorageTypeId,
										DataCenter = serverDetail.AzureVmInstanceSize,
										OsDiskSize = Convert.ToInt32(serverDetail.OperationFlags.OsDiskSize),
										AzureResourceGroup = serverDetail.ActualName,
										PublicIdentifier = serverDetail.PublicIdentifier,
										DefaultHostName = serverDetail.ActualName,
										Cluster = serverDetail.SolutionCategory
									});

								// The secondary disk is added only after the creation job is
								// completed for this server.
								if (serverDetail.OperationFlags.CreateDataDisk)
								{
									// Attach the secondary disk...
									var success = _azureVmTransaction.AddSecondaryDisk(serverDetail.Id);
								}

								// The backup server is requested first; the creation job is then
								// finished again for the server's resource group with only this
								// server id.
								if (serverDetail.OperationFlags.BackupIsCreated)
								{
									// Create a RemoteBackup server for the newly created server.
									// Explicitly FIRST add the "RemoteBackup" role to the server 
									_rbxBackupTransaction.
										CreateOffsiteBackupServerAsync(serverDetail.Id,
										   isDefaultTimeInterval: true);
									// This call will take very little time because VM is already up 
									// and pinging
									var VmDtos = _serversTransaction.GetServer(serverDetail.AzureResourceGroupId);
									_azureVmTransaction.TryCompleteVmCreationJob(VmDtos, new List<int> { serverDetail.Id });

								}
								// The agent goes on when either the LM or the control panel flag
								// is set.
								if (serverDetail.OperationFlags.LmIsRequired || serverDetail.OperationFlags.ControlPanelIsRequired)
								{
									//install lm agent 
									_azureVmTransaction.InstallLmUsingSsh(serverDetail.Id);
								}
							}
							else
							{
								// Every other category is created on the provisioning server and
								// then resized to the requested processor count and memory size.
								var vManager = new VirtualizationManager(provisioningserverid);
								vManager.CreateVirtualMachine(serverDetail.Id);

								// check if backup is needed.
								if (serverDetail.OperationFlags.BackupIsCreated)
								{
									// Create a RemoteBackup server for the newly created server.
									// Explicitly FIRST add the "RemoteBackup" role to the server 
									_rbxBackupTransaction.
										CreateOffsiteBackupServerAsync(serverDetail.Id,
										isDefaultTimeInterval: true);
								}

								CommonHelper.ResizeVirtualMachineService(serverDetail.ProcessorCount,
									serverDetail.MemorySize, serverDetail.Id, provisioningserverid, _entity);

							}
						}
						catch (Exception exception)
						{
							// A failure for one server sends a failure email for that server id
							// and logs the error; the loop then goes on with the next server.
							if (vmCreationfailMsg != null)
							{
								emailDetail = OperationEmails.OperationEmails.VmCreationFailed(serverDetail.Id);
								emailDetail.Recipients = vmCreationfailMsg.EmailAddresses;
								emailDetail.EmailDomainId = null;
								SendEmails(new List<EmailDto> { emailDetail }, true);
							}
							_errorLogTransaction.LogError(exception, serverDetail.Id, provisioningserverid);
						}
					}
					// The success email is built once after the loop and sent only when
					// ServerNotifyCountLogic allows it for this provisioning server, even if some
					// servers failed.
					var serverId = Convert.ToInt32(ConfigurationManager.GetWebConfigValue("VmCreateSuccessMsgSrvId"));
					var vmCreateSuccessText = _hostMessageServicesTransaction.GetServerMessageById(serverId);
					emailDetail = OperationEmails.OperationEmails.VmCreationSuccess(vmCreateSuccessText.Message);
					emailDetail.Recipients = vmCreateSuccessText.EmailAddresses;
					emailDetail.EmailDomainId = null;
					if (ServerNotifyCountLogic(provisioningserverid))
					{
						SendEmails(new List<EmailDto> { emailDetail }, true);
					}
				}
				else
				{
					// Only the "nothing created" path sets isAcknowledge, so only that path closes
					// the operation log entry in finally.
					isAcknowledge = true;
				}
			}
			catch (Exception exception)
			{
				// A failure outside the per-server handling sends one failure email keyed by the
				// provisioning server id.
				if (vmCreationfailMsg != null)
				{
					emailDetail = OperationEmails.OperationEmails.VmCreationFailed(provisioningserverid);
					emailDetail.Recipients = vmCreationfailMsg.EmailAddresses;
					emailDetail.EmailDomainId = null;
					SendEmails(new List<EmailDto> { emailDetail }, true);
				}
				_errorLogTransaction.LogError(exception, provisioningserverid);
			}
			finally
			{
				// Always runs, whatever the outcome, after all other work for this request.
				_azureVmTransaction.TryCompleteVmCreationJob(null);
				if (isAcknowledge)
				{
					_virtualizationServicesTransaction.VmResourcesOpLog(new List<int> { provisioningserverid },
					jobId, DateTime.UtcNow, operationDetails.OperationDetailId);
				}
			}

			return OperationResponse(ControllerActionKeys.Create);
		}


		/// <summary>
		/// Checks for inprogress archive servers created through api and verify the suspend date for them.
		/// </summary>
		/// <returns>Http response message</returns>
		[Route("disableusers")]
		[HttpPut]
		public HttpResponseMessage DisableUsers()
		{
			// Each user is handled on its own; a failure is logged and the next user is still
			// processed.
			var users = _user.GetSuspendedArchiveUsers();
			foreach (var apiUser in users)
			{
				try
				{
					var O365Transactions = new Office365Transaction();
					// If this call throws, DisableUser below is skipped, since both sit in the
					// same try block.
					O365Transactions.DisableADAndO365User(apiUser.OrganizationalUnit.Id, apiUser.ArchiveUserId);
					//Irrespective of success or failure, disable the user.
					_user.DisableUser(apiUser.ArchiveUserId);
				}
				catch (Exception ex)
				{
					_errorLogTransaction.LogError(ex);
				}
			}
			return OperationResponse(ControllerActionKeys.AdvancedDelete);
		}

		/// <summary>
		/// Advanced delete for O365 ,archive gating.
		/// </summary>
		/// <returns>Http response message</returns>
		[Route("advancedelete")]
		[HttpPut]
		public HttpResponseMessage AdvancedDelete()
		{
			var users = _user.GetAdvancedDeletedArchiveUsers();
			foreach (var apiUser in users)
			{
				try
				{
					var o365Transactions = new Office365Transaction();
					// The finally block below clears the database record even when this call
					// fails, so a failed remote delete is not retried by a later run.
					o365Transactions.AdvancedDeleteOperationOn365(apiUser.OrganizationalUnit.Id,
						apiUser.ArchiveUserId);
				}
				catch (Exception ex)
				{
					_errorLogTransaction.LogError(ex);
				}
				finally
				{
					// Irrespective of success or failure, delete the user from the database
					_user.ArchiveUserCleanUp(apiUser.ArchiveUserId); //Advanced Cleanup db
				}
			}
			return OperationResponse(ControllerActionKeys.AdvancedDelete);
		}

		/// <summary>
		///     To calculate the bandwidth usage of VMs
		/// </summary>
		/// <returns>Server response object</returns>
		[Route("bandwidth-usage")]
		[HttpPut]
		public HttpResponseMessage CalculateBandwidthUsage() =>
			LogAndExecuteOperation(EventCategoryTypes.BandwidthUsage,
				_ => _diskBandwidthServicesTransaction.CalculateBandwidthUsage(false), null);

		/// <summary>
		/// To calculate the bandwidth overage
		/// </summary>
		/// <returns>Server response object</returns>
		[HttpPut]
		[Route("bandwidth-over-usage")]
		public HttpResponseMessage CalculateBandwidthOverUsage() =>
			LogAndExecuteOperation(EventCategoryTypes.BandwidthOverage,
				_ => _diskBandwidthServicesTransaction.CalculateBandwidthOverage(false), null);

		/// <summary>
		///     To calculate the disk usage of vms
		/// </summary>
		/// <returns>Server response object</returns>
		[Route("disk-usage")]
		[HttpPut]
		public HttpResponseMessage CalculateDiskUsage() =>
			LogAndExecuteOperation(EventCategoryTypes.DiskUsage,
				_ => _diskBandwidthServicesTransaction.CalculateDiskUsage(false), null);

		/// <summary>
		/// To calculate the over disk usage
		/// </summary>
		/// <returns>Server response object</returns>
		[HttpPut]
		[Route("disk-over-usage")]
		public HttpResponseMessage CalculateDiskOverUsage() =>
			LogAndExecuteOperation(EventCategoryTypes.DiskOverage,
			_ => _diskBandwidthServicesTransaction.CalculateDiskOverage(false), null);


		/// <summary>
		/// Send BandWidth &amp; Disk Overage Emails
		/// </summary>
		/// <returns>Operation Response</returns>	
		[HttpPut]
		[Route("send-emails")]
		public HttpResponseMessage SendEmails() =>
			LogAndExecuteOperation(EventCategoryTypes.OverageEmails,
			_ => SendEmails(_diskBandwidthServicesTransaction.BandwidthDiskUsageOverageEmails()), null);


		/// <summary>
		///     The account billing date is used to calculate the cost for the server VMs and services, as well as applicable taxes I.e
		///     invoice processing.
		/// </summary>
		/// <returns>Server response object</returns>
		[HttpPut]
		[Route("billing")]
		public HttpResponseMessage BillingOperations() =>
			 LogAndExecuteOperation(EventCategoryTypes.Billing,
				_ => _billingServicesTransaction.ProcessBilling(ConfigurationManager.GetWebConfigValue("BillingAlertDays")), null);

		/// <summary>
		/// To sync servers info.
		/// </summary>
		/// <returns>Operation response</returns>
		[Route("serverinfo")]
		[HttpPut]
		public HttpResponseMessage SyncServerInfo()
		{
			// *** Set the Subscription information if not set or if null
			var CustomerGuid = ConfigurationManager.GetWebConfigValue("CustomerGuid");
			// Subscription data is only set and announced when a CustomerGuid is configured;
			// without one, only the reseller and server info syncs run.
			if (!string.IsNullOrWhiteSpace(CustomerGuid))
			{
				// A notification is created only when this call returns true; the result of
				// GetSubscriptionInformation picks the TRUE or FALSE wording.
				if (_hcConfigurationsTransection.SetSubscriptionInformation(
					ConfigurationManager.GetWebConfigValue("CustomerGuid")))
				{
					string message = "";
					if (_hcConfigurationsTransection.GetSubscriptionInformation().Result)
					{
						message = $"Customer GUID {CustomerGuid} Verification for BRARENEX Subscription status has changed to TRUE";
					}
					else
					{
						message = $"Customer GUID {CustomerGuid} Verification for BRARENEX Subscription status has changed to FALSE";
					}
					var notificationMessage = new NotificationMessageDto
					{
						EventMessage = message
					};
					// The message is saved once, then one undelivered, visible detail row is added
					// for each notifier of the configuration alert type.
					var notificationMessageId = _notificationTransaction.SaveNotificationMessage(notificationMessage);
					var notificationDetails = new List<NotificationNotifierDetailDto>();
					var notifierIds =
						_notificationTransaction.GetNotifirersForNAlert(Convert.ToInt32(HcNotificationAlertType.ConfigurationAlert),
							FrequencyType.None).Select(x => x.NotifierId).ToList();
					foreach (int notifierId in notifierIds)
					{
						var notification = new NotificationNotifierDetailDto { NotifierId = notifierId, NotificationMessageId = notificationMessageId, IsShowMessage = true, IsDelivered = false };
						notificationDetails.Add(notification);
					}
					_notificationTransaction.SaveNotificationDetails(notificationDetails);
				}
			}

			// For Reseller ServerInfo upload
			_serverInfoTransaction.SyncReseller();
			return LogAndExecuteOperation(EventCategoryTypes.SyncServerInfo,
				_ => _serverInfoTransaction.SyncServerDetails(), null);
		}

		/// <summary>
		/// Get Host Messages
		/// </summary>
		/// <returns>HostMessages</returns>
		[Route("hostmessages")]
		[HttpPut]
		public HttpResponseMessage HostMessages() =>
			LogAndExecuteOperation(EventCategoryTypes.HostMessages,
				_ => _hostMessageServicesTransaction.SyncVgHostMessages(), null);

		/// <summary>
		/// To perform any queued Exchange operation
		/// </summary>
		/// <returns></returns>
		[Route("exchange-queued-op")]
		[HttpPut]
		public HttpResponseMessage ExchangeSync() =>
			LogAndExecuteOperation(EventCategoryTypes.ExchangeSync,
				_ => _exchangeServicesTransaction.DoQueuedOperationsSync(false), null);


		/// <summary>
		/// To sync mailbox and other mailbox related details
		/// </summary>
		/// <returns></returns>
		[Route("exchange-sync-resources")]
		[HttpPut]
		public HttpResponseMessage ExchangeSyncOrganizationResources(bool logging = false, int orgId = 0) =>
			LogAndExecuteOperationForOffice365(EventCategoryTypes.ExchangeSyncOrganizationResources,
				_ => _exchangeServicesTransaction.SyncOrganizationResources(logging, orgId));

		/// <summary>
		/// To sync all 0ffice365 mailboxes resources and other 0ffice365 mailboxes related details
		/// </summary>
		/// <returns>Task</returns>
		[Route("office365-sync-resources")]
		[HttpPut]
		public HttpResponseMessage Office365SyncOrganizationResources(bool logging = false, int orgId = 0) =>
			LogAndExecuteOperationForOffice365(EventCategoryTypes.Office365OrganizationResources,
				_ => _O365ServicesTransaction.Office365SyncOrganizationResources(logging, orgId));

		/// <summary>
		/// To sync all 0ffice365 mailboxes resources and other 0ffice365 mailboxes related details
		/// </summary>
		/// <returns>Task</returns>
		[Route("office365-import-resources")]
		[HttpPut]
		public HttpResponseMessage Office365ImportResources(bool logging = false, bool runOnlySKUSync = false) =>
			LogAndExecuteOperationForOffice365(EventCategoryTypes.Office365OrganizationResources,
				_ => _O365ServicesTransaction.AzureOfficeTenantsResources(logging, runOnlySKUSync));

		/// <summary>
		/// To sync Skype mailboxes resources and other Skype mailboxes related details
		/// </summary>
		/// <returns>Task</returns>
		[Route("skype-sync-resources")]
		[HttpPut]
		public HttpResponseMessage SkypeSyncOrganizationResources(bool logging = false, int orgId = 0) =>
			LogAndExecuteOperationForOffice365(EventCategoryTypes.OrganizationResources,
				_ => _SkypeServicesTransaction.SkypeSyncOrganizationResources(logging, orgId));

		/// <summary>
		/// To sync all sharepoint resources and related details
		/// </summary>
		/// <returns></returns>
		[HttpPut]
		[Route("sharepoint-sync-resources")]
		public HttpResponseMessage SharepointSyncOrganizationResources(bool logging = false, int orgId = 0) =>
			LogAndExecuteOperationForOffice365(EventCategoryTypes.SharePointOrganizationResources,
				_ => _SharePointServiceTransaction.SyncOrganizationResources(logging, orgId));

		/// <summary>
		/// To sync Exchange mailbox resources
		/// </summary>
		/// <returns>Operation response</returns>
		[HttpPut]
		[Route("mailboxes")]
		public HttpResponseMessage SyncMailboxes() =>
			LogAndExecuteOperation(EventCategoryTypes.Mailbox,
				_ => _exchangeServicesTransaction.SyncMailboxResources(true), null);


		/// <summary>
		/// To rotate log backups for backup servers
		/// </summary>
		/// <returns>Operation response</returns>
		[HttpPut]
		[Route("log-rotation")]
		public HttpResponseMessage LogRotation() =>
			LogAndExecuteOperation(EventCategoryTypes.LogRotation,
				_ => _logRotationTransaction.RotateBackupLogs(), null);

		/// <summary>
		/// move the website
		/// </summary>
		/// <returns></returns>
		[HttpPut]
		[Route("move-website")]
		public HttpResponseMessage MoveWebsite() =>
			LogAndExecuteOperation(EventCategoryTypes.WebsiteMove,
				_ => _websitesTransaction.ProcessWebsiteMove(), null);

		/// <summary>
		/// Delete moved websites
		/// </summary>
		/// <returns>Http response message</returns>
		[HttpPut]
		[Route("delete-moved-Website")]
		public HttpResponseMessage DeleteMovedWebsite() =>
			LogAndExecuteOperation(EventCategoryTypes.MovedWebsiteDeletion,
				_ => _websitesTransaction.DeleteMovedWebsite(), null);

		/// <summary>
		/// Process pending database backup requests.
		/// For windows only
		/// </summary>
		/// <returns>Http response message</returns>
		[Route("database-backup")]
		[HttpPut]
		public HttpResponseMessage DatabaseBackup() =>
			LogAndExecuteOperation(EventCategoryTypes.DatabaseBackup,
				_ => _databasesTransaction.DatabasesBackupRequest(), null);

		/// <summary>
		/// Process pending database restore requests.
		/// For Linux Only
		/// </summary>
		/// <returns>Http response message</returns>
		[HttpPut]
		[Route("database-restore")]
		public HttpResponseMessage DatabaseRestore() =>
			LogAndExecuteOperation(EventCategoryTypes.DatabaseRestore,
				_ => _databasesTransaction.DatabasesRestoreRequest(), null);

		/// <summary>
		/// Request Rbx backup for the server, with ServerId provided.
		/// </summary>
		/// <param name="serverId"></param>
		/// <returns></returns>
		[Route("rbx-backup/{serverId:int:min(1)}")]
		[HttpPut]
		public HttpResponseMessage ServerBackup(int serverId) =>
			LogAndExecuteOperation(EventCategoryTypes.RbxBackup,
				_ => _rbxBackupTransaction.ProcessPendingBackupRequests(serverId), null);

		/// <summary>
		/// Update Web stats
		/// </summary>
		/// <returns></returns>
		[Route("web-stats")]
		[HttpPut]
		public HttpResponseMessage UpdateWebStats()
		{
			// Stats are sent first and the assessment stats updated after; if sending throws, no
			// update happens and Forbidden is returned with the error message.
			try
			{

				var serverWebsiteStatsRequest = _serversTransaction.GetServerWebsiteStatsRequestStats();
				HcInfoSender hcEnterpriseMetadataServices = new HcInfoSender();
				hcEnterpriseMetadataServices.SendWebsitesMetaDataResources(serverWebsiteStatsRequest);
				_serversTransaction.UpdateWebAssesmentStats();

				return new HttpResponseMessage(HttpStatusCode.OK);
			}
			catch (Exception ex)
			{
				return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, ex.Message, ex);
			}
		}
		/// <summary>
		/// server office365 license expiry notifications.
		/// notifications generated at the configured day offsets before expiry.
		/// </summary>
		/// <returns></returns>
		[HttpPut]
		[Route("office365-notifications")]
		public HttpResponseMessage O365SendRenewalNotifications()
		{
			try
			{
				// The setting is a comma-separated list of day offsets, e.g. "30,15,7" becomes
				// [30, 15, 7]; an entry that is not an integer throws and the request returns
				// Forbidden.
				string[] notificationDaysOffSet = System.Configuration.ConfigurationManager.AppSettings[AppKeys.SubscriptionDaysBeforeNotification].ToString().Split(',');
				_O365ServicesTransaction.SendSubscriptionNotifications(
					notificationDaysOffSet.Select(a => Convert.ToInt32(a)).ToList());
				// The event is logged only after the notifications are sent without error.
				ViewModelHelper.LogEvent(_entity, EventCategoryTypes.Office365Renewal, UserId);

				return new HttpResponseMessage(HttpStatusCode.OK);
			}
			catch (Exception ex)
			{
				return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, ex.Message, ex);
			}
		}


		/// <summary>
		/// To Renew all the letsencrypted Ssl for all the automated samanges servers wth in X days.
		/// </summary>
		/// <param name="daysBefore">days before the website Ssl expirty date time</param>
		/// <returns>returns true if all the certs updated successfully</returns>
		[Route("renew-letsencrypt-ssl")]
		[HttpPut]
		public HttpResponseMessage RenewAutomatedSsl(int daysBefore = 30) =>
			LogAndExecuteOperation(EventCategoryTypes.AutomatedSsl,
				_ => _websitesTransaction.RenewAllAutomatedSsl(daysBefore), null);

		/// <summary>
		/// Send Device Pust notifications to the inappropriate users.
		/// $services/send-device-notifications
		/// </summary>
		/// <returns></returns>
		[Route("send-device-notifications")]
		[HttpPut]
		public HttpResponseMessage PustDeviceNotifications() =>
			LogAndExecuteOperation(EventCategoryTypes.WebPortal,
				_ => _notificationTransaction.SendDeviceNotifications(), null);

		/// <summary>
		/// Pending operation clean up.
		/// </summary>
		/// <returns></returns>
		[HttpPut]
		[Route("clean-up-operation")]
		public HttpResponseMessage CleanUpOperation() =>
			LogAndExecuteOperation(EventCategoryTypes.CleanUp,
				_ => _virtualizationServerTransaction.CleanUpOperations(), null);

		/// <summary>
		/// Sync failover nodes.
		/// </summary>
		/// <returns>Returns if the nodes are synced or not.</returns>
		[Route("sync-failover-nodes")]
		[HttpPut]
		public HttpResponseMessage SyncFailoverNodes() =>
		LogAndExecuteOperation(EventCategoryTypes.SyncFailoverNodes,
			_ => _hostMessageServicesTransaction.SyncFailoverNodes(), null);

		/// <summary>
		/// Sync all servers AD objects count. 
		/// </summary>
		/// <returns>Returns true if synced successfully.</returns>
		[HttpPut]
		[Route("sync-adobject-count")]
		public HttpResponseMessage SyncAdObjectsCount() =>
			LogAndExecuteOperation(EventCategoryTypes.ADObjectCountSync,
				_ => _hostMessageServicesTransaction.SyncAdObjectsCount(), null);

		/// <summary>
		/// Refreshes Resources Stats usage.
		/// </summary>
		/// <returns>Returns true if synced successfully.</returns>
		[Route("vm-resource-stats")]
		[HttpPut]
		public HttpResponseMessage CalculateVmResourceStats() =>
			LogAndExecuteOperation(EventCategoryTypes.CalculateVmResourceStats,
				_ => _serversTransaction.CalculateVmResourceStats(), null);

		/// <summary>
		/// Returns a new ServerDto holding only Id and ActualName; all other fields keep their
		/// defaults.
		/// </summary>
		private ServerDto ActualName(ServerDto a)
		{
			ServerDto serverDto = new ServerDto()
			{
				Id = a.Id,
				ActualName = a.ActualName
			};
			return serverDto;
		}
	}
}
