/*
 * Carries registrant data between the pages and the API's domain-registrant routes: registrants,
 * their contacts and configurations, privacy prices, and the search, id and enable/disable
 * requests. The only logic is the conversion from a DataSetResult page to DomainRegistrantsModel.
 * When no row came back flagged as default, that conversion flags one, so a list view always has a
 * preselected registrant.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.DomainRegistrants
{
    /// <summary>A registrar account (registrant) as the API's domain-registrant routes give it.</summary>
    public class DomainRegistrantModel : StatusModel
    {
        public int Id { get; set; }

        /// <summary>
        /// Read-only alias of Id, so it always equals Id, and setting Id changes it.
        /// </summary>
        public int RegistrantId => Id;

        public string Name { get; set; }

        public bool IsActive { get; set; }

        /// <summary>The first active registrant is the one offered by default.</summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Starts as an empty contact, so Admin.GandiHandle reads 0 instead of throwing on a new
        /// model.
        /// </summary>
        public RegistrantContactModel Admin { get; set; } = new RegistrantContactModel();
    }

    public class RegistrantContactModel
    {
        public int GandiHandle { get; set; }
    }

    public class DomainRegistrantsModel : PaginationModel
    {
        public List<DomainRegistrantModel> DataList { get; set; } = new List<DomainRegistrantModel>();

        public int TotalCount { get; set; }

        /// <summary>
        /// Changes the incoming items and reuses result.DataList itself, so the caller's list also
        /// sees the IsDefault change. If the list is empty or already has a default, nothing
        /// changes. Otherwise the first active item becomes the default, or the first item if none
        /// is active. Example: [A inactive, B active, C active] marks B; [A inactive, B inactive]
        /// marks A. A null result or a null DataList throws NullReferenceException.
        /// </summary>
        public static implicit operator DomainRegistrantsModel(DataSetResult<DomainRegistrantModel> result)
        {
            if (result.DataList.Count > 0 && !result.DataList.Exists(x => x.IsDefault))
            {
                (result.DataList.Find(x => x.IsActive) ?? result.DataList[0]).IsDefault = true;
            }
            return new DomainRegistrantsModel { DataList = result.DataList, TotalCount = result.TotalCount };
        }
    }

    public class DomainRegistrantSearchModel : PaginationModel
    {
        public int EntityId { get; set; }

        public string DomainName { get; set; }

        /// <summary>
        /// Defaults to true, so a search that never sets it includes inactive registrants.
        /// </summary>
        public bool IncludeInactive { get; set; } = true;
    }

    public class DomainRegistrantIdModel
    {
        public int DomainRegistrantId { get; set; }
    }

    public class DomainRegistrantConfigurationModel : StatusModel
    {
        public int Id { get; set; }

        public int RegistrantId { get; set; }

        public string RegistrantName { get; set; }

        public string VariableName { get; set; }

        public string Value { get; set; }
    }

    public class DomainRegistrantConfigurationsModel : StatusModel
    {
        public int RegistrantId { get; set; }

        public string RegistrantName { get; set; }

        public List<DomainRegistrantConfigurationModel> Configurations { get; set; }
    }

    public class DomainRegistrantEnableDisableModel
    {
        public int RegistrantId { get; set; }

        public bool Active { get; set; }
    }

    public class DomainRegistrantPrivacyModel : StatusModel
    {
        public int RegistrantPrivacyId { get; set; }

        public int UserId { get; set; }

        public int DomainRegId { get; set; }

        public double RegistrationPrice { get; set; }

        public double RenewalPrice { get; set; }
    }

    public class DomainRegistrantPrivacySearchModel : PaginationModel
    {
        public int UserId { get; set; }

        public int DomainRegId { get; set; }
    }
}
