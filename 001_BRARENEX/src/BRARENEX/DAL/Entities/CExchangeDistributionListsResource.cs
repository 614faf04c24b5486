using System;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A distribution list as the resource store describes it, read from its ExchangeDistributionList
    /// row (the store's current, undeleted version of it); not a table of its own.
    /// </summary>
    public class CExchangeDistributionListsResource
    {
        public int ResourceID { get; set; }
        public bool IsCurrent { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime CreationDate { get; set; }
        public string SharedMailBoxName { get; set; }
        public string DistributionListEmail { get; set; }
        public int ResourceParentID { get; set; }
        public int ResourceTypeId { get; set; }
        public string DynamicFilterField { get; set; }
        public string DynamicFilterString { get; set; }
        public int DynamicFilterOperator { get; set; }
        public bool IsActive { get; set; }
        public int? ScheduleTaskResourceReference { get; set; }
        public ExchangeDistributionListsChild ExchangeDistributionListsChild { get; set; }

        /// <summary>The list's organization is its parent; it is active once its server made it.</summary>
        public static CExchangeDistributionListsResource From(ExchangeDistributionList row) => new CExchangeDistributionListsResource
        {
            ResourceID = row.Id, IsCurrent = true, IsDeleted = false, CreationDate = row.CreatedDate, DistributionListEmail = row.Email, ResourceParentID = row.OrganizationId,
            IsActive = row.ProvisionStatus != 2,
            ExchangeDistributionListsChild = new ExchangeDistributionListsChild
            {
                DisplayName = row.DisplayName, Email = row.Email, AccountName = row.Email?.Split('@')[0], SamAccountName = row.Email?.Split('@')[0]
            }
        };
    }

    public class ExchangeDistributionListsChild
    {
        public string AccountName { get; set; }
        public string DisplayName { get; set; }
        public string AdDistributionGroupReference { get; set; }
        public string Email { get; set; }
        public string ExchangeServer { get; set; }
        public string SamAccountName { get; set; }
    }

    /// <summary>A scheduled task of the resource store (a cron expression and its time).</summary>
    public class CScheduleResourceResource
    {
        public int ResourceID { get; set; }
        public bool IsCurrent { get; set; }
        public bool IsDeleted { get; set; }
        public string Expression { get; set; }
        public DateTime? Time { get; set; }
    }
}
