/*
 * Stores and reads cluster configuration rows, each keyed by platform name, role name and
 * on-premises flag. The add, update and delete paths find their row through Rows, so each key has
 * at most one live row that they act on. Deletion only flags a row, and every query skips flagged
 * rows. Reads go through ToDto, which never copies Settings out and drops ProviderList when the
 * limited list asks for that. Each method opens a UnitOfWorkScope and calls Complete only on its
 * success path.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The cluster configurations (ClusterConfiguration rows): per platform and server role, on
    /// premises or in a cloud, the providers it offers, its settings, cluster and data center.
    /// </summary>
    public class ClusterConfigurationsTransaction : TransactionBase, IClusterConfigurationsTransaction
    {
        public ClusterConfigurationsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Settings is never copied to the DTO, so a client sees no stored JSON. With withProviders
        /// false, ProviderList comes back null.
        /// </summary>
        private static ClusterConfigurationDto ToDto(ClusterConfiguration row, bool withProviders) => new ClusterConfigurationDto
        {
            PlatformName = row.PlatformName,
            RoleName = row.RoleName,
            OnPremises = row.OnPremises,
            ProviderList = withProviders ? row.ProviderList : null,
            ClusterId = row.ClusterId,
            DataCenterId = row.DataCenterId
        };

        /// <summary>
        /// Matches on all three keys exactly and skips soft-deleted rows. Add, update and delete
        /// share this query, so they agree on which row a key names.
        /// </summary>
        private static IQueryable<ClusterConfiguration> Rows(bool onPremisses, string platformName, string roleName) =>
            new UnitOfWork().Repository<ClusterConfiguration>().Where(x => !x.IsDeleted && x.OnPremises == onPremisses && x.PlatformName == platformName && x.RoleName == roleName);

        /// <summary>Adds the configuration of the platform and role, or updates the one there; obj holds its settings.</summary>
        public StatusDto AddUpdateClusterConfigurations(int addedBy, bool onPremisses, string platformName, string roleName, string providerList, object obj = null)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // When there is no live row for the keys, a new one is created with those keys
                // set. When several match, the first one the repository returns is used.
                var row = Rows(onPremisses, platformName, roleName).FirstOrDefault()
                          ?? new ClusterConfiguration { OnPremises = onPremisses, PlatformName = platformName, RoleName = roleName };
                row.AddedBy = addedBy;
                row.ProviderList = providerList;
                // A null obj keeps the stored settings, and a new row then has none. Any other
                // object is replaced by its Newtonsoft JSON form.
                row.Settings = obj == null ? row.Settings : JsonConvert.SerializeObject(obj);
                new UnitOfWork().Repository<ClusterConfiguration>().AddOrUpdate(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
        }

        public StatusDto DeleteClusterConfigurations(int deletedBy, bool onPremisses, string platformName, string roleName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = Rows(onPremisses, platformName, roleName).FirstOrDefault();
                if (row == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "Cluster configuration not found");
                // The row is only flagged. After this, Rows no longer finds it, so a later add
                // with the same keys creates a fresh row.
                row.IsDeleted = true;
                row.DeletedBy = deletedBy;
                new UnitOfWork().Repository<ClusterConfiguration>().Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
        }

        private static ClusterConfigurationsDto List(ClusterConfigurationSearchDto searchDto, bool withProviders)
        {
            // A null search acts like a default search. OnPremises is still always compared, while
            // a null PlatformName or RoleName matches any value.
            searchDto = searchDto ?? new ClusterConfigurationSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ClusterConfiguration>().Where(x => !x.IsDeleted && x.OnPremises == searchDto.OnPremises
                    && (searchDto.PlatformName == null || x.PlatformName == searchDto.PlatformName)
                    && (searchDto.RoleName == null || x.RoleName == searchDto.RoleName)).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return OrganizationDirectory.Ok(new ClusterConfigurationsDto { ClusterConfigurations = rows.Select(x => ToDto(x, withProviders)).ToList() });
            }
        }

        public ClusterConfigurationsDto ListCluterConfigurations(ClusterConfigurationSearchDto searchDto) => List(searchDto, true);

        /// <summary>The configurations without their provider lists.</summary>
        public ClusterConfigurationsDto ListLimitedCluterConfigurations(ClusterConfigurationSearchDto searchDto) => List(searchDto, false);

        /// <summary>The configuration of the platform type (the one with the platform's id first); an empty one when there is none.</summary>
        public ClusterConfigurationDto GetClusterConfiguration(int cloudPlatformId, string cloudPlatformType)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Filters by platform name only, not by role or OnPremises. The ordering puts the
                // row whose Id equals cloudPlatformId first, then the rest by Id. For example,
                // with rows 3 and 7, an argument of 7 returns row 7 and an argument of 5 returns
                // row 3.
                var row = new UnitOfWork().Repository<ClusterConfiguration>().Where(x => !x.IsDeleted && x.PlatformName == cloudPlatformType)
                    .OrderBy(x => x.Id == cloudPlatformId ? 0 : 1).ThenBy(x => x.Id).FirstOrDefault();
                scope.Complete();
                return OrganizationDirectory.Ok(row == null ? new ClusterConfigurationDto() : ToDto(row, true));
            }
        }
    }
}
