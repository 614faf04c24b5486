/*
 * Defines the data shapes for Office 365 subscription upgrades. The request names a tenant,
 * subscription, target offer, upgrade type and quantity. The list response builds on StatusDto,
 * and each entry flags eligibility and carries its target offer.
 */
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class Office365SubscriptionUpgradesOpsDto : StatusDto
    {
        [Required]
        public string TenantId { get; set; }
        /// <summary>
        /// Required never fails on a non-nullable int, because its default of 0 is not null, so an
        /// absent SubscriptionId arrives as 0.
        /// </summary>
        [Required]
        public int SubscriptionId { get; set; }
        [Required]
        public string TargetOfferId { get; set; }
        /// <summary>
        /// TargetSubscriptionId is the only identifier here without Required.
        /// </summary>
        public string TargetSubscriptionId { get; set; }
        [Required]
        public Office365SubscriptionUpgradeType UpgradeType { get; set; }
        [Required]
        public int Quantity { get; set; }
    }

    public class Office365SubscriptionUpgradeListDto : StatusDto
    {
        /// <summary>
        /// Declared as a public field, unlike every other member in this file, which is a property.
        /// </summary>
        public IList<Office365SubscriptionUpgradeDto> SubscriptionUpgrades;
    }

    public class Office365SubscriptionUpgradeDto
    {
        public bool IsEligible { get; set; }
        public Office365SubscriptionUpgradeType UpgradeType { get; set; }
        public int Quantity { get; set; }
        public Office365OfferDto TargetOffer { get; set; }        
    }
}
