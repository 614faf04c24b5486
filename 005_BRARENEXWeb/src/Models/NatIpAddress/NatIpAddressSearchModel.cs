/*
 * Carries NAT address search filters on top of PaginationModel paging: the server, external and
 * internal address text, and an IsIPv6 flag kept in a hidden field, as in NatIpAddressModel.
 */
using BRARENEX.Common.ErrorManager;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Common.Enums;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using System;

namespace BRARENEX.Web.Models.NatIpAddress
{
    public class NatIpAddressSearchModel : PaginationModel
    {
        public NatIpAddressSearchModel()
        {

        }

        [ControlAttributes(Type = InputTypes.Hidden)]
        public int ServerId { get; set; }

        [ControlAttributes(Type = InputTypes.Text , ClassName = "ip-address")]
        public string ExternalIpAddress { get; set; }

        [ControlAttributes(Type = InputTypes.Text, ClassName = "ip-address")]
        public string InternalIpAddress { get; set; }

   
        [ControlAttributes(Type = InputTypes.Hidden)]
        public int IsIPv6 { get; set; }

    }
}
