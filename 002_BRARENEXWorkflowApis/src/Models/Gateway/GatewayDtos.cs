/*
 * Models payment gateways and each owner's link to them. It covers the gateway with its
 * configuration variables, searches, the owner's gateway with its exchange rate, multiplier and
 * default flag, and a request that sets those currency values. ExchangeRate and Multiplier are
 * decimals, so arithmetic on them avoids binary floating-point rounding.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    /// <summary>A payment gateway of the panel (its name is the payments' Channel).</summary>
    public class GatewayDto : StatusDto
    {
        public int GatewayId { get; set; }
        [Required]
        public string GatewayName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Reads true unless false is sent.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int OwnerId { get; set; }
        /// <summary>
        /// Starts empty, so a gateway sent without variables still has an empty collection.
        /// </summary>
        public IList<GatewayConfigVariableDto> GatewayConfVariables { get; set; } = new List<GatewayConfigVariableDto>();
    }

    public class GatewaySearchDto : PaginationDto
    {
        public string GatewayName { get; set; }
    }

    /// <summary>A gateway an owner takes payments through, with its currency settings.</summary>
    public class UserGatewayDto
    {
        public int UserGatewayId { get; set; }
        public int GatewayId { get; set; }
        public string GatewayName { get; set; }
        public int OwnerId { get; set; }
        public int GatewayCurrencyId { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal Multiplier { get; set; }
        public bool IsDefault { get; set; }
    }

    public class UserGatewaySearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
    }

    public class UserGatewaysDto : StatusDto
    {
        public IList<UserGatewayDto> UserGateways { get; set; } = new List<UserGatewayDto>();
        public int TotalRecords { get; set; }
    }

    public class GatewayCurrencySettingDto : StatusDto
    {
        public int GatewayId { get; set; }
        /// <summary>
        /// This type names the owner UserId where UserGatewayDto names it OwnerId.
        /// </summary>
        public int UserId { get; set; }
        public int GatewayCurrencyId { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal Multiplier { get; set; }
        public bool IsDefault { get; set; }
    }
}
