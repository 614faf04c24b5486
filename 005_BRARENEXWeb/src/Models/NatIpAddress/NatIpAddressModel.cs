/*
 * Holds one NAT mapping between an external and an internal IP address for a server, with separate
 * IPv4 and IPv6 input pairs. IsIPv6 decides which pair applies: the RequiredIf arguments tie the
 * IPv4 inputs to IsIPv6 equal to 0 and the IPv6 inputs to 1. ExternalIpAddress and
 * InternalIpAddress are hidden fields that share the visible inputs' display names. The server
 * travels in the hidden ServerId, ServerName and ServerIp fields.
 */
using BRARENEX.Common.ErrorManager;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using BRARENEX.Web.Common.Enums;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using System;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.NatIpAddress
{
    public class NatIpAddressModel : TemplateModel
    {


        private CaptionDelegate T { get; set; }


        public NatIpAddressModel()
        {

        }

        [ControlAttributes(Type = InputTypes.Hidden)]
        [Key]
        public int NatId { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        public int ServerId { get; set; }

        /// <summary>
        /// With IsIPv6 = 0 both IPv4 inputs are required and the IPv6 inputs are not. Setting
        /// IsIPv6 = 1 reverses that.
        /// </summary>
        [ControlAttributes(Type = InputTypes.Text, ClassName = "ip-address")]
        [Display(Prompt = "JS6", Name = "ExternalIpAddress")]
        [RequiredIf("IsIPv6", 0, ErrorMessage = "JS6")]
        public string IPv4ExternalIpAddress { get; set; }

        [ControlAttributes(Type = InputTypes.Text, ClassName = "ip-address")]
        [Display(Prompt = "JS6", Name = "InternalIpAddress")]
        [RequiredIf("IsIPv6", 0, ErrorMessage = "JS6")]
        public string IPv4InternalIpAddress { get; set; }

        [ControlAttributes(Type = InputTypes.Text, ClassName = "ip-address")]
        [Display(Prompt = "JS6", Name = "ExternalIpAddress")]
        [RequiredIf("IsIPv6", 1, ErrorMessage = "JS6")]
        public string IPv6ExternalIpAddress { get; set; }

        [ControlAttributes(Type = InputTypes.Text, ClassName = "ip-address")]
        [Display(Prompt = "JS6", Name = "InternalIpAddress")]
        [RequiredIf("IsIPv6", 1, ErrorMessage = "JS6")]
        public string IPv6InternalIpAddress { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden, ClassName = "ip-address")]
        [Display(Prompt = "JS6", Name = "ExternalIpAddress")]
        public string ExternalIpAddress { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden, ClassName = "ip-address")]
        [Display(Prompt = "JS6", Name = "InternalIpAddress")]
        public string InternalIpAddress { get; set; }


        /// <summary>
        /// Kept as an int because the RequiredIf and RegularExpressionIf conditions compare it with
        /// 0 and 1, the only values those conditions name.
        /// </summary>
        [ControlAttributes(Type = InputTypes.Hidden)]
        public int IsIPv6 { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        public string ServerName { get; set; }


        [ControlAttributes(Type = InputTypes.Hidden)]
        public string ServerIp { get; set; }


        [ControlAttributes(Type = InputTypes.Text, ClassName = "select2me ip-address")]
        public string SeverDisplayName { get; }


        /// <summary>
        /// The pattern accepts whole numbers from 0 to 255. For example, 199 matches
        /// [01]?[0-9]?[0-9], 249 matches 2[0-4][0-9], 255 matches 25[0-5], and 256 matches no
        /// branch. The arguments apply the pattern only when IsIPv6 equals 0.
        /// </summary>
        [ControlAttributes(Type = InputTypes.Hidden)]
        [Display(Prompt = "JS6", Name = "ExternalIpAddress")]
        [RegularExpressionIf(@"^([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])$", "IsIPv6", Operator.EqualTo, 0, ErrorMessage = "JS9")]
        public int Limit { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        public string IpType { get; set; }


    }
}
