/*
 * Sets up the AutoMapper mappings the workflow API uses between its request and response DTOs,
 * data-layer entities and the DTOs of outside services, then runs the extra map creators that
 * classes declare through an attribute. Everything goes through the static Mapper. Initialize must
 * therefore run before any call to Map, and a later call to Initialize replaces the whole
 * configuration. Most maps use MemberList.None, so destination members that no rule fills are left
 * at their defaults and are not reported as unmapped.
 */
using System.Linq;
using System.Reflection;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis
{
    /// <summary>
    /// Keeps one process-wide mapping configuration, held by the static Mapper, that Map reads.
    /// </summary>
    public static class AutoMapperConfig
    {
        /// <summary>
        /// Maps are created on first use; a class marked [AutoMapperMapCreator] adds its own
        /// through the static method the attribute names.
        /// </summary>
        public static void Initialize()
        {
            // Initialize builds the whole configuration at once from this lambda, so every
            // explicit map has to be declared here or by the attribute creators below.
            Mapper.Initialize(cfg =>
            {
                // A type pair with no declared map is still mapped by matching member names. A
                // misspelled or forgotten map therefore maps silently by convention instead of
                // failing.
                cfg.CreateMissingTypeMaps = true;
                // UsersController's maps onto the user: only what the input holds
                cfg.CreateMap<Models.User.AddUserDto, Models.User.User>(MemberList.None);
                // The journal-rule DTOs map onto the transaction argument DTOs by member name
                // only, so a renamed member on either side quietly stops being copied.
                cfg.CreateMap<Models.Exchange.ExchangeJournalRuleDto, Transactions.Exchange.Args.AddExchangeJournalRuleArgsDto>(MemberList.None);
                cfg.CreateMap<Models.Exchange.ExchangeJournalRuleSearchDto, Transactions.Exchange.Args.GetAllExchangeJournalRulePagedArgsDto>(MemberList.None);
                cfg.CreateMap<Models.User.UserUpdateDto, Models.User.User>(MemberList.None);
                // Null or blank name parts are trimmed away. For example, FirstName "Ann" with a
                // null LastName gives "Ann " and then "Ann", and two nulls give an empty string
                // rather than null.
                cfg.CreateMap<Models.User.UserMicrosoftProfileDto, Models.User.User>(MemberList.None).ForMember(d => d.FullName, o => o.MapFrom(s => (s.FirstName + " " + s.LastName).Trim()));
                // Only the primary email is copied into Email; any other email members of the
                // profile are not read.
                cfg.CreateMap<Models.User.UserProfileDto, Models.User.User>(MemberList.None).ForMember(d => d.Email, o => o.MapFrom(s => s.EmailPrimary));
                // the Skype server's policies onto the API's (the server role and status members stay unset)
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.VoicePolicyPDto, Models.Skype.VoicePolicyDto>(MemberList.None);
                // Each Skype policy below is copied by matching member names, with no per-member
                // rules.
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto, Models.Skype.ConferencingPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto, Models.Skype.SkypeDialPlanPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.NormalizationRulesPDto, Models.Skype.NormalizationRulesDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto, Models.Skype.ArchivingPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto, Models.Skype.ExternalAccessPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.LocationPolicyPDto, Models.Skype.LocationPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.MobilityPolicyPDto, Models.Skype.MobilityPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto, Models.Skype.PersistentChatPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.PinPolicyPDto, Models.Skype.PinPolicyDto>(MemberList.None);
                cfg.CreateMap<Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto, Models.Skype.MeetingConfigurationDto>(MemberList.None);
                // SkypeWorkflowController's workflow: its id and name as NameIdDto, its servers by id
                cfg.CreateMap<Api.Model.SkypeWorkflow, Models.Base.NameIdDto>(MemberList.None).ForMember(d => d.Id, o => o.MapFrom(s => s.SkypeWorkflowId)).ForMember(d => d.Name, o => o.MapFrom(s => s.WorkflowName));
                // A null Servers collection gives a null ServerIds, not an empty list. Callers
                // reading ServerIds must check for null.
                cfg.CreateMap<Api.Model.SkypeWorkflow, Models.Skype.SkypeWorkflowDto>(MemberList.None).ForMember(d => d.ServerIds, o => o.MapFrom(s => s.Servers == null ? null : s.Servers.Select(x => x.ServerId).ToList()));
                // The reverse map builds Server objects that carry only a ServerId. Every other
                // member of those servers stays at its default, so they are references by id
                // rather than loaded rows.
                cfg.CreateMap<Models.Skype.SkypeWorkflowDto, Api.Model.SkypeWorkflow>(MemberList.None).ForMember(d => d.Servers, o => o.MapFrom(s => s.ServerIds == null ? null : s.ServerIds.Select(id => new Api.Model.Server { ServerId = id }).ToList()));
                // IncludeBase reuses the ServerIds-to-Servers rule declared for the
                // Api.Model.SkypeWorkflow pair, so that rule lives in one place.
                cfg.CreateMap<Models.Skype.SkypeWorkflowDto, DAL.Wrappers.SkypeWorkflow>(MemberList.None).IncludeBase<Models.Skype.SkypeWorkflowDto, Api.Model.SkypeWorkflow>();
                // the Office 365 public folders' rows (Office365PublicFolderTransaction)
                cfg.CreateMap<Models.Office365.O365PublicFolderDto, DAL.Entities.Office365PublicFolder>(MemberList.None).ForMember(d => d.ExchangeMailDomain, o => o.Ignore()).ForMember(d => d.Organization, o => o.Ignore());
                // Going from the entity back to the DTO, nothing is ignored: ExchangeMailDomain
                // and Organization are copied wherever the DTO has members with those names.
                cfg.CreateMap<DAL.Entities.Office365PublicFolder, Models.Office365.O365PublicFolderDto>(MemberList.None);
                // Converts between the two public-folder DTOs by member name.
                cfg.CreateMap<Models.Office365.O365PublicFolderDto, Models.Office365.PublicFolderDto>(MemberList.None);
                // a started or completed migration batch onto its mailbox staging row (ExchangeHybridMigrationController)
                cfg.CreateMap<BRARENEX.Workflow.Dto.MigrationBatchOpsDto, BRARENEX.Workflow.Dto.ExchangeMailboxStagingDto>(MemberList.None);
                // DisplaySettingsController's configuration rows: the key is the setting's name
                cfg.CreateMap<GlobalSettings.HcConfigurations.HCConfigDTO, GlobalSettings.HcConfigurations.ConfigurationItemDto>(MemberList.None).ForMember(d => d.SettingName, o => o.MapFrom(s => s.Key));
                // The input item maps by matching names only. Unlike the opposite direction, no
                // Key-to-SettingName rule is declared here.
                cfg.CreateMap<Models.Shared.ConfigurationItemInputDto, GlobalSettings.HcConfigurations.HCConfigDTO>(MemberList.None);
                // the Gandi registrar's contact onto the API's contact (Gandi.GetContactDetails)
                cfg.CreateMap<Gandi.Api.Domain.Contact, Models.DomainRegistration.DomainContactDto>(MemberList.None).ForMember(d => d.FName, o => o.MapFrom(s => s.FirstName))
                    .ForMember(d => d.LName, o => o.MapFrom(s => s.LastName)).ForMember(d => d.Address1, o => o.MapFrom(s => s.Address)).ForMember(d => d.EmailAddress, o => o.MapFrom(s => s.Email))
                    .ForMember(d => d.Phone, o => o.MapFrom(s => s.PhoneNumber)).ForMember(d => d.PostalCode, o => o.MapFrom(s => s.Zip)).ForMember(d => d.Organization, o => o.MapFrom(s => s.OrganizationName))
                    .ForMember(d => d.StateProvince, o => o.MapFrom(s => s.Region)).ForMember(d => d.ContactId, o => o.MapFrom(s => s.Id)).ForMember(d => d.OwnerInfo, o => o.Ignore());
                // ExchangePublicFolderController's rows onto its DTOs (PFName, PFAlias: the row's Name, Alias), its listing onto its folders
                cfg.CreateProfile("PublicFolders", p =>
                {
                    // Inside this profile only, a destination member such as PFName is filled from
                    // the source's Name after the "PF" prefix is dropped.
                    p.RecognizeDestinationPrefixes("PF");
                    // Each of the four folder DTOs below relies on that prefix rule and on plain
                    // name matching.
                    p.CreateMap<DAL.Entities.ExchangePublicFolder, Models.Exchange.ExchangePublicFolderDetailsDto>(MemberList.None);
                    p.CreateMap<DAL.Entities.ExchangePublicFolder, Models.Exchange.ExchangePublicFolderGeneralPropertiesDto>(MemberList.None);
                    p.CreateMap<DAL.Entities.ExchangePublicFolder, Models.Exchange.ExchangePublicFolderAdvancedPropertiesDto>(MemberList.None);
                    p.CreateMap<DAL.Entities.ExchangePublicFolder, Models.Exchange.ExchangePublicFolderEnableDisableDto>(MemberList.None);
                });
                // The whole list is taken from PublicFolders, so a null PublicFolders gives a null
                // list.
                cfg.CreateMap<Models.Exchange.ExchangePublicFoldersDto, System.Collections.Generic.List<Models.Exchange.ExchangePublicFolderDto>>().ConvertUsing(s => s.PublicFolders);
                // CResourceTransaction's catalogue entry: its composite's details and resources are those of the entry's CResource
                cfg.CreateMap<DAL.Entities.CResourceResource, Models.CResource.CResourceDto>(MemberList.None)
                    .ForMember(d => d.FriendlyName, o => o.MapFrom(s => s.CResource.FriendlyName)).ForMember(d => d.Provider, o => o.MapFrom(s => s.CResource.Provider))
                    .ForMember(d => d.FQDN, o => o.MapFrom(s => s.CResource.FQDN)).ForMember(d => d.ApplicationName, o => o.MapFrom(s => s.CResource.ApplicationName))
                    .ForMember(d => d.OwnerId, o => o.MapFrom(s => s.CResource.OwnerId)).ForMember(d => d.CResourceResources, o => o.MapFrom(s => s.CResource.CResourceResources));
                // The resource DTO and its components map onto their entities by member name.
                cfg.CreateMap<Models.CResource.CResourceResourceDto, DAL.Entities.CResourceResource>(MemberList.None);
                cfg.CreateMap<Models.CResource.CResourceResourceComponentDto, DAL.Entities.CResourceResourceComponent>(MemberList.None);
                // PaymentTransaction.RegisterPayment's payment of an appointment or a supplier's order onto its row: only what the input holds (its Status, not the answer's StatusId; the row keeps its Id)
                cfg.CreateMap<Models.Payments.PaymentDto, DAL.Entities.Payment>(MemberList.None).ForMember(d => d.StatusId, o => o.Ignore()).ForMember(d => d.Id, o => o.Ignore());
                // CResource is left out of member mapping and rebuilt in AfterMap. Mapping onto an
                // existing entity therefore swaps its CResource for a new object. Nested resources
                // keep only ResourceId, Divisor and QuotaMax, and a null list stays null.
                cfg.CreateMap<Models.CResource.CResourceDto, DAL.Entities.CResourceResource>(MemberList.None).ForMember(d => d.CResource, o => o.Ignore())
                    .AfterMap((s, d) => d.CResource = new DAL.Entities.CResource
                    {
                        FriendlyName = s.FriendlyName, Provider = s.Provider, FQDN = s.FQDN, ApplicationName = s.ApplicationName, OwnerId = s.OwnerId,
                        CResourceResources = s.CResourceResources?.Select(r => new DAL.Entities.CResourceResource { ResourceId = r.ResourceId, Divisor = r.Divisor, QuotaMax = r.QuotaMax }).ToList()
                    });
            });
            // This scan runs after Mapper.Initialize has returned and covers every type in this
            // assembly. GetTypes throws if any type fails to load.
            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                // A type that carries the attribute more than once runs each instance in turn.
                foreach (var creator in type.GetCustomAttributes<AutoMapperMapCreatorAttribute>())
                {
                    // The attribute is handed the type it decorates so it can call that type's
                    // static method.
                    creator.ExecuteFor(type);
                }
            }
        }

        /// <summary>
        /// A thin wrapper over the static Mapper, so it only works once Initialize has run.
        /// </summary>
        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            // Any type pair with no declared map falls back to the name-matched maps created on
            // first use.
            return Mapper.Map<TSource, TDestination>(source);
        }
    }
}
