/*
 * Carries one directory object between the workflow APIs and their callers, adding identity,
 * naming, ownership, mail and state data to what StatusDto holds. Members marked IgnoreDataMember,
 * such as the type code, server role, API user, audit stamps and violation report, are left out
 * when a data-contract serializer writes or reads the object. ListType turns the numeric type code
 * into a readable name. The later properties hold recipient and member lists and resource
 * addressing data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class ActiveDirectoryObjectDto: StatusDto
    {
        #region Simple Properties

        public int ActiveDirectoryObjectId { get; set; }

        /// <summary>
        /// The raw type code is hidden from data-contract output; callers see it only through
        /// ListType, which reads it.
        /// </summary>
        [IgnoreDataMember]
        public int ActiveDirectoryObjectType { get; set; }

        public int ActiveDirectoryGroupType { get; set; }
        public string SystemName { get; set; }

        /// <summary>
        /// DisplayName and OrganizationId are the only members marked Required for validation.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }

        public string Password { get; set; }
        public bool RequirePasswordOnNextLogon { get; set; }
        public string DistinguishedName { get; set; }
        public string UPN { get; set; }
        public string LoginName { get; set; }
        public string OfficeLocation { get; set; }
        public string Guid { get; set; }
        public string OU { get; set; }
        public int OwnerId { get; set; }

        [Required]
        public int OrganizationId { get; set; }

        [IgnoreDataMember]
        public int ServerRoleId { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        public string Email { get; set; }
        public string OrganizationName { get; set; }
        /// <summary>
        /// ManagedBy and UpnSuffix are public fields, not properties, so code that enumerates only
        /// properties passes them by.
        /// </summary>
        public string ManagedBy;
        public UserGeneralProfileDto GeneralProfile { get; set; }
        public string UpnSuffix;
        public bool IsDisabled { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Audit stamps for deletion, change and creation stay out of serialized output.
        /// </summary>
        [IgnoreDataMember]
        public int DeletedBy { get; set; }

        [IgnoreDataMember]
        public int ModifiedBy { get; set; }
        [IgnoreDataMember]
        public DateTime DateModified { get; set; }

        [IgnoreDataMember]
        public int AddedBy { get; set; }
        [IgnoreDataMember]
        public DateTime DateAdded { get; set; }

        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
        #endregion

        #region Complex Properties

        public IList<string> RecipientsAddresses { get; set; }

        public IList<string> ListMembers { get; set; }

        /// <summary>
        /// Get-only and derived, so it has no storage and cannot be set by a caller.
        /// </summary>
        public string ListType
        {
            get
            {
                // Casts the code to the enum of the same name and returns the member name; a code
                // matching no defined member yields its digits as text, for example "7". Returns
                // an empty string when HasValue() reports no value.
                return ActiveDirectoryObjectType.HasValue() ? ((ActiveDirectoryObjectType)ActiveDirectoryObjectType).ToString() : string.Empty;
            }
        }

        public bool IsDistribution { get; set; }

        public string OuPath { get; set; }

        /// <summary>The directory object as the first commit's transaction records and reads it: the server (SiteId), the organization (OuExternalId), the object by its address.</summary>
        public int SiteId { get; set; }
        public string OuExternalId { get; set; }
        public string ResourceType { get; set; }
        public string Alias { get; set; }
        public string OuUpn { get; set; }
        public string ResourceAddress { get; set; }
        public string ResourceAdObjectGuid { get; set; }
        public ObjectPropertiesDto ObjectPropertiesDto { get; set; }
        public string ObjectType { get; set; }
        public int Id { get; set; }
        public string RelatedMailbox { get; set; }
        /// <summary>
        /// Nullable, and kept apart from IsDisabled, so null can stand for "not given" while
        /// IsDisabled always has a value.
        /// </summary>
        public bool? IsEnabled { get; set; }
        public string EmailAddress { get; set; }

        #endregion
    }
}
